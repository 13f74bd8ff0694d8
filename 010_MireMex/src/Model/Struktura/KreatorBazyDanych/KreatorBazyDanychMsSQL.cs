/*
 * Turns a list of structural model operations into SQL Server statements. They target a model
 * database or, when the constructor flag is false, the shared-dimension repository, whose tables
 * carry the _ww_ prefix. WykonajOperacje wraps the list with index steps, checks shared-attribute
 * imports and may recreate the database. It then walks the list twice, once per database,
 * dispatching each operation's TAG to a private handler. ZwrocPoprawionaFizycznaStrukture
 * separately drops _dane columns and tables that no longer fit. All handlers share the one
 * _serwerDanych connection, so which database is current, used by unqualified statements and
 * catalog lookups, follows the connect and disconnect order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lib;

using MireMex.Model.Serwery;
using MireMex.Model.Struktura.KreatorBazyDanych.Obiekty;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;
using MireMex.Managers;
using System.Data;
using ExcelConnector;

namespace MireMex.Model.Struktura.KreatorBazyDanych
{
    /// <summary>
    /// Kreator bazy danych.
    /// </summary>
    public class KreatorBazyDanychMsSQL : KreatorBazyDanychBase, IKreatorBazyDanych
    {
        #region Private
        /// <summary>
        /// Source of the localized texts for the exceptions thrown below; one instance is shared by
        /// every object of this class.
        /// </summary>
        public static readonly IManagerJezykow Lang = Lib.MenadzerJezykow.ForClass(typeof(KreatorBazyDanychMsSQL));

        /// <summary>
        /// Nazwa bazy danych SQL modelu.
        /// </summary>
        private readonly string _nazwaBazyDanychSQL;
        /// <summary>
        /// Obiekt reprezentuj¹cy serwer danych.
        /// </summary>
        private readonly SerwerDanychMsSQL _serwerDanych;
        /// <summary>
        /// Okreœla czy to baza danych modelu czy baza danych repozytorium wspólnych wymiarów.
        /// </summary>
        private readonly bool _bazaDanychModelu;
        /// <summary>
        /// Prefiks nazw tabel (pusty dla bazy danych modelu, "_ww_" dla repozytorium wspólnych wymiarów).
        /// </summary>
        private readonly string _prefix;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="nazwaBazyDanychSQL">Nazwa bazy danych SQL.</param>
        /// <param name="serwerDanych">Serwer danych na którym nale¿y oprowadziæ operacje.</param>
        /// <param name="bazaDanychModelu">Okreœla czy to baza danych modelu czy baza danych repozytorium wspólnych wymiarów.</param>
        public KreatorBazyDanychMsSQL(string nazwaBazyDanychSQL, SerwerDanychMsSQL serwerDanych, bool bazaDanychModelu)
            : base()
        {
            // The database name is inserted as is into statements such as create database and
            // alter database, and inside brackets into three-part names, so it has to be a valid
            // SQL Server identifier for those statements to run.
            _nazwaBazyDanychSQL = nazwaBazyDanychSQL;
            _serwerDanych = serwerDanych;
            _bazaDanychModelu = bazaDanychModelu;
            // Example: an attribute named kraj becomes table kraj in a model database and _ww_kraj
            // in the repository, while foreign-key names and _dane column names are built from the
            // unprefixed name in both modes.
            _prefix = bazaDanychModelu ? "" : "_ww_";
        }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="nazwaBazyDanychSQL">Nazwa bazy danych SQL.</param>
        /// <param name="serwerDanych">Serwer danych na którym nale¿y oprowadziæ operacje.</param>
        public KreatorBazyDanychMsSQL(string nazwaBazyDanychSQL, SerwerDanychMsSQL serwerDanych)
            : this(nazwaBazyDanychSQL, serwerDanych, true)
        {}
        #endregion

        /// <summary>
        /// Applies the operation list in two passes: first every model-database operation on one
        /// connection to the model database, then the shared-dimension imports on one connection to
        /// MireMex. The list is changed in place, because index operations are added to it
        /// before anything runs.
        /// </summary>
        public void WykonajOperacje(Model model, List<IOperacja> operacje, ExcelConnector.PostepOperacji po)
        {
            // Runs before the empty check, so even an empty list gets index rebuild steps when the
            // model has dimensions; it also raises po.Maximum by the number of steps it inserts.
            DodajOperacjeNaIndeksach(model, operacje, po);

            // Reached only when the model was null, or had no dimensions and no operations were
            // passed; nothing connects and nothing changes.
            if (operacje.Count == 0) return;

            BazaDanych bd;
            try
            {                
                // bd describes the repository database and is kept past this block: the second
                // pass hands it to both import handlers, which use it to tell whether a _ww_ table
                // is missing.
                bd = new BazaDanych("MireMex", _serwerDanych);
                // Every shared-attribute import whose _ww_ table already exists is checked here,
                // before the database is created or any operation runs, so a mismatch aborts the
                // call with no schema change.
                foreach(IOperacja op in operacje)
                {
                    IOperacja o = op as IOperacja;
                    if(o is Importuj_AtrybutWymiaruWspolny)
                    {
                        Importuj_AtrybutWymiaruWspolny importuj = ((Importuj_AtrybutWymiaruWspolny)o);
                        // The repository table for an import is the attribute's SQL name with the
                        // _ww_ prefix.
                        Tabela tabela = bd["_ww_"+ importuj.AtrybutWymiaru.NazwaSQL];
                        // A missing table needs no checks, because Importuj_AtrybutWymiaruWspolny
                        // creates it from the model's own definition.
                        if(tabela == null) continue; //nie trzeba ju¿ dodawaæ w operacji Importuj_WartoscAtrybutuWymiaruWspolnego

                        if(tabela["wartosc"] == null)
                            throw new Exception(Lang.GetMsg(@"BLAD_WSPOLNY_ATRYBUT_BRAK_KOLUMNY_WARTOSC", importuj.AtrybutWymiaru.Nazwa));

                        // A root attribute, one without a parent, may only be imported into a
                        // repository table that references no other table.
                        if(importuj.AtrybutWymiaru.AtrybutNadrzedny == null && tabela.ListaTabelReferencyjnych().Count > 0)
                                throw new Exception(Lang.GetMsg(@"BLAD_WSPOLNY_ATRYBUT_PODRZEDNY_WZGLEDEM_INNEGO", importuj.AtrybutWymiaru.Nazwa));
                        
                        // For a child attribute the existing table has to reference its parent's
                        // table; the parent's SQL name is lowercased before the Contains lookup.
                        if(importuj.AtrybutWymiaru.AtrybutNadrzedny != null && !(tabela.ListaTabelReferencyjnych().Contains(importuj.AtrybutWymiaru.AtrybutNadrzedny.NazwaSQL.ToLower())))
                            throw new Exception(Lang.GetMsg(@"BLAD_WSPOLNY_ATRYBUT_NIE_JEST_PODRZEDNY", importuj.AtrybutWymiaru.Nazwa, importuj.AtrybutWymiaru.AtrybutNadrzedny.Nazwa));

                        // The model attribute's value type must equal the type reported for the
                        // repository table's wartosc column.
                        if(! (importuj.AtrybutWymiaru.TypWartosci == tabela["wartosc"].TypWartosci))
                            throw new Exception(Lang.GetMsg(@"BLAD_WSPOLNY_ATRYBUT_INNEGO_TYPU", importuj.AtrybutWymiaru.Nazwa));

                        // The sort column has to be present exactly when the model attribute is a
                        // month in a time dimension; this check and the next one enforce that in
                        // both directions.
                        if(importuj.AtrybutWymiaru.CzyJestMiesiacemWWymiarzeCzasu && tabela["sort"] == null)
                            throw new Exception(Lang.GetMsg(@"BLAD_WSPOLNY_ATRYBUT_NIE_JEST_WYMIAREM_CZASU", importuj.AtrybutWymiaru.Nazwa));

                        if(!importuj.AtrybutWymiaru.CzyJestMiesiacemWWymiarzeCzasu && tabela["sort"] != null)
                            throw new Exception(Lang.GetMsg(@"BLAD_WSPOLNY_ATRYBUT_JEST_WYMIAREM_CZASU", importuj.AtrybutWymiaru.Nazwa));                        
                    }
                }
            }
            finally
            {
                // Closes whatever connection the repository lookups used, so each later stage
                // starts by connecting to the database it needs.
                _serwerDanych.Rozlacz();
            }
            // Creation runs only when BazaDanych_Utworz is first in the list;
            // DodajOperacjeNaIndeksach inserts no Indeksy_Usun in front of it, so it keeps index
            // 0.
            if (operacje[0] is BazaDanych_Utworz)
            {
                try
                {
                    //----- Za³o¿enie nowej bazy -------------------------------------------------------------
                    if (_serwerDanych.Polaczony("MireMex") || _serwerDanych.Polacz("MireMex"))
                    {
                        // db_id yields NULL for an unknown name, so a database already carrying
                        // this name is dropped with all its data and then created empty.
                        object obj = _serwerDanych.ExecuteScalar(string.Format("select db_id('{0}')", EscapeLiteral(_nazwaBazyDanychSQL)));
                        if(obj != null && obj != DBNull.Value)
                            _serwerDanych.ExecuteNonQuery(string.Format("drop database {0}", _nazwaBazyDanychSQL));
                            
                        _serwerDanych.ExecuteNonQuery(string.Format("create database {0}", _nazwaBazyDanychSQL));

                        // When the setting is empty, no database users are created and the
                        // connection stays on MireMex.
                        if (!string.IsNullOrEmpty(Managers.MenadzerKonfiguracji.Instance.Consts.Patch_PrzypisujTworzoneModeleDoNastepujacegoLoginu))
                        {
                            // CREATE USER and sp_addrolemember act on the current database, so the
                            // connection is moved from the repository to the new database before
                            // they run.
                            _serwerDanych.Rozlacz();
                            if (_serwerDanych.Polaczony(_nazwaBazyDanychSQL) || _serwerDanych.Polacz(_nazwaBazyDanychSQL))
                            {                                
                                //---- Fix na rozczep u³adu dostêpu do baz danych MSSQL i logowania siê do Datawarehouse---
                                string[] loginy = Managers.MenadzerKonfiguracji.Instance.Consts.Patch_PrzypisujTworzoneModeleDoNastepujacegoLoginu.Trim().Split(new char[] { ';' });
                                foreach(string login in loginy)
                                    if(!string.IsNullOrEmpty(login))
                                    {
                                        // Each login gets a database user of the same name; a ] in
                                        // the name is doubled so it stays inside the bracketed
                                        // identifier.
                                        _serwerDanych.ExecuteNonQuery(string.Format("CREATE USER [{0}] FOR LOGIN [{0}]", login.Replace("]", "]]")));
                                        // Membership in db_owner gives that user full rights in
                                        // the new model database.
                                        _serwerDanych.ExecuteNonQuery(string.Format("EXEC sp_addrolemember N'db_owner', N'{0}'", EscapeLiteral(login)));
                                    }
                                _serwerDanych.Rozlacz();
                            }
                            // CREATE TABLE below uses a three-part name, so any connection works.
                            // This reconnects to MireMex, because the earlier connection
                            // was closed.
                            if(!_serwerDanych.Polaczony("MireMex"))
                                _serwerDanych.Polacz("MireMex");
                            //---------------------------------------------------------------------------------------
                        }

                        // The new _dane starts with only its identity key; attribute, measure and
                        // business-model operations add their columns to it later.
                        _serwerDanych.ExecuteNonQuery(string.Format(@"
                            CREATE TABLE [{0}].[dbo].[_dane](
	                            [id] [int] IDENTITY(1,1) NOT NULL,
                            CONSTRAINT [PK_dane] PRIMARY KEY CLUSTERED
                            (
	                            [id] ASC
                            )WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                            ) ON [PRIMARY]
                            ", _nazwaBazyDanychSQL));
                    }
                    else
                    {
                        // Raised when the repository connection was neither open nor could be
                        // opened; the finally below still runs.
                        throw new Exception(Lang.GetMsg(@"BRAK_POLACZENIA", _serwerDanych));
                    }
                }
                finally
                {
                    try
                    {
                        // A failing disconnect is ignored so it neither hides an exception from
                        // the creation block nor stops the operation passes after a successful
                        // creation.
                        _serwerDanych.Rozlacz();
                    }
                    catch
                    { 
                        //ignoruj b³¹d wyjku: System.ObjectDisposedException: Cannot access a disposed object.
                        //Object name: 'SqlConnection'.
                    }
                }
            }
            //----- Zaleznosci ------------------------------------------------------------------------
            try
            {                
                // First pass: every operation other than creation and the imports runs on one
                // connection to the model database, in list order, so the index drop comes first
                // and the index rebuild last.
                if(_serwerDanych.Polaczony(_nazwaBazyDanychSQL) || _serwerDanych.Polacz(_nazwaBazyDanychSQL))
                {
                    // single_user keeps other sessions out while the structure changes; with
                    // NO_WAIT the statement fails at once when the change cannot complete without
                    // waiting.
                    _serwerDanych.ExecuteNonQuery(string.Format("alter database {0} set single_user with no_wait", _nazwaBazyDanychSQL));
                    //wykonaj operacje w jednym po³¹czeniu. baza danych modelu
                    foreach(IOperacja op in operacje)
                    {
                        IOperacja o = op as IOperacja;
                        // Dispatch is by TAG string, and each case casts to the class of the same
                        // name, so a TAG and its class must match; a TAG not listed runs nothing
                        // but still advances the progress bar.
                        switch (o.TAG)
                        {
                            // continue skips the progress update, so the creation step and the
                            // imports do not move the bar in this pass.
                            case "BazaDanych_Utworz": continue;
                            case "Indeksy_Usun": Indeksy_Usun((Indeksy_Usun)o); break;
                            case "Indeksy_Utworz": Indeksy_Utworz((Indeksy_Utworz)o); break;
                            case "AtrybutWymiaru_Dodaj": AtrybutWymiaru_Dodaj((AtrybutWymiaru_Dodaj)o); break;
                            case "AtrybutWymiaru_Edytuj": AtrybutWymiaru_Edytuj((AtrybutWymiaru_Edytuj)o); break;
                            case "AtrybutWymiaru_Usun": AtrybutWymiaru_Usun((AtrybutWymiaru_Usun)o); break;
                            case "AtrybutWymiaruWspolnego_Dodaj": AtrybutWymiaruWspolnego_Dodaj((AtrybutWymiaruWspolnego_Dodaj)o); break;
                            case "AtrybutWymiaruWspolnego_Usun": AtrybutWymiaruWspolnego_Usun((AtrybutWymiaruWspolnego_Usun)o); break;
                            case "Miara_Dodaj": Miara_Dodaj((Miara_Dodaj)o); break;
                            case "Miara_Edytuj": Miara_Edytuj((Miara_Edytuj)o); break;
                            case "Miara_Usun": Miara_Usun((Miara_Usun)o); break;
                            case "ModelBiznesowy_Dodaj": ModelBiznesowy_Dodaj(); break;
                            case "ModelBiznesowy_Element_Dodaj": ModelBiznesowy_Element_Dodaj((ModelBiznesowy_Element_Dodaj)o); break;
                            case "ModelBiznesowy_Element_Edytuj": ModelBiznesowy_Element_Edytuj((ModelBiznesowy_Element_Edytuj)o); break;
                            case "ModelBiznesowy_Element_Przenies": ModelBiznesowy_Element_Przenies((ModelBiznesowy_Element_Przenies)o); break;
                            case "ModelBiznesowy_Element_Usun": ModelBiznesowy_Element_Usun((ModelBiznesowy_Element_Usun)o); break;
                            case "ModelBiznesowy_Usun": ModelBiznesowy_Usun(); break;
                            case "WartoscAtrybutuWymiaru_Dodaj": WartoscAtrybutuWymiaru_Dodaj((WartoscAtrybutuWymiaru_Dodaj)o); break;
                            case "WartoscAtrybutuWymiaru_Edytuj": WartoscAtrybutuWymiaru_Edytuj((WartoscAtrybutuWymiaru_Edytuj)o); break;
                            case "WartoscAtrybutuWymiaru_Usun": WartoscAtrybutuWymiaru_Usun((WartoscAtrybutuWymiaru_Usun)o); break;
                            case "WersjonowanieMiar_Dodaj": WersjonowanieMiar_Dodaj(); break;
                            case "WersjonowanieMiar_Usun": WersjonowanieMiar_Usun(); break;
                            // Imports are handled in the second pass, on the MireMex
                            // connection.
                            case "Importuj_AtrybutWymiaruWspolny": continue;
                            case "Importuj_WartoscAtrybutuWymiaruWspolnego": continue;
                        }
                        //zaktualizuj pasek postêpu
                        if(po != null)
                        {
                            // Value counts completed steps across both passes; at every tenth
                            // step, for example when it reaches 10, 20 or 30, the bar is repainted
                            // and Application.DoEvents lets the window handle pending messages
                            // during a long run.
                            po.Value++;
                            if(po.Value % 10 == 0 )//co 10 krok wymuœ odœwie¿enie interfejsu u¿ytkownika
                            {
                                po.Invalidate(true);
                                Application.DoEvents();
                            }
                        }
                    }
                    // Normal access is restored right after the pass; the finally block repeats
                    // this for the case where the pass throws.
                    _serwerDanych.ExecuteNonQuery(string.Format("alter database {0} set multi_user with no_wait", _nazwaBazyDanychSQL));
                    // The model connection is closed here so the imports below run with the
                    // repository as the current database.
                    _serwerDanych.Rozlacz();
                
                    //wykonaj operacje w jednym po³¹czeniu. baza danych wspólnych wymiarów.
                    if(_serwerDanych.Polaczony("MireMex") || _serwerDanych.Polacz("MireMex"))
                    {
                        // The repository is put in single_user for the import pass in the same
                        // way, so other sessions are kept out of it while the imports run.
                        _serwerDanych.ExecuteNonQuery(string.Format("alter database MireMex set single_user with no_wait"));

                        // Second pass: only the two import operations do work; the other listed
                        // tags continue without touching the progress bar.
                        foreach(IOperacja op in operacje)
                        {
                            IOperacja o = op as IOperacja;
                            switch (o.TAG)
                            {
                                case "BazaDanych_Utworz": continue;
                                case "Indeksy_Usun": continue;
                                case "Indeksy_Utworz": continue;
                                case "AtrybutWymiaru_Dodaj": continue;
                                case "AtrybutWymiaru_Edytuj": continue;
                                case "AtrybutWymiaru_Usun": continue;
                                case "AtrybutWymiaruWspolnego_Dodaj": continue;
                                case "AtrybutWymiaruWspolnego_Usun": continue;
                                case "Miara_Dodaj": continue;
                                case "Miara_Edytuj": continue;
                                case "Miara_Usun": continue;
                                case "ModelBiznesowy_Dodaj": continue;
                                case "ModelBiznesowy_Element_Dodaj": continue;
                                case "ModelBiznesowy_Element_Edytuj": continue;
                                case "ModelBiznesowy_Element_Przenies": continue;
                                case "ModelBiznesowy_Element_Usun": continue;
                                case "ModelBiznesowy_Usun": continue;
                                case "WartoscAtrybutuWymiaru_Dodaj": continue;
                                case "WartoscAtrybutuWymiaru_Edytuj": continue;
                                case "WartoscAtrybutuWymiaru_Usun": continue;
                                case "WersjonowanieMiar_Dodaj": continue;
                                case "WersjonowanieMiar_Usun": continue;
                                // Both import handlers receive bd, the repository description
                                // built before the first pass, to decide whether a _ww_ table has
                                // to be created.
                                case "Importuj_AtrybutWymiaruWspolny": Importuj_AtrybutWymiaruWspolny((Importuj_AtrybutWymiaruWspolny)o,bd); break;
                                case "Importuj_WartoscAtrybutuWymiaruWspolnego": Importuj_WartoscAtrybutuWymiaruWspolnego((Importuj_WartoscAtrybutuWymiaruWspolnego)o,bd); break;

                            }
                            //zaktualizuj pasek postêpu
                            if(po != null)
                            {
                                po.Value++;
                                if(po.Value % 10 == 0 )//co 10 krok wymuœ odœwie¿enie interfejsu u¿ytkownika
                                {
                                    po.Invalidate(true);
                                    Application.DoEvents();
                                }
                            }
                        }
                        _serwerDanych.ExecuteNonQuery(string.Format("alter database MireMex set multi_user with no_wait"));
                        _serwerDanych.Rozlacz();
                    }
                }
            }
            finally
            {
                // Cleanup runs whether the passes succeeded or threw: both databases are set back
                // to multi_user, each inside its own try so a failure on one still lets the other
                // be restored; errors here are discarded and an exception from the passes still
                // propagates.
                try
                {
                    if (_serwerDanych.Polaczony(_nazwaBazyDanychSQL) || _serwerDanych.Polacz(_nazwaBazyDanychSQL))
                    {
                        _serwerDanych.ExecuteNonQuery(string.Format("alter database {0} set multi_user with no_wait", _nazwaBazyDanychSQL));
                        _serwerDanych.Rozlacz();
                    }
                }
                catch{}
                try
                {
                    // The shared repository is switched back to multi_user the same way.
                    if (_serwerDanych.Polaczony("MireMex") || _serwerDanych.Polacz("MireMex"))
                    {
                        _serwerDanych.ExecuteNonQuery("alter database MireMex set multi_user with no_wait");
                        _serwerDanych.Rozlacz();
                    }
                }
                catch{}
            }
        }

        /// <summary>
        /// Puts Indeksy_Usun at the front and Indeksy_Utworz at the end of the list, adding one to
        /// po.Maximum for each inserted step. Example: [Miara_Dodaj] becomes [Indeksy_Usun,
        /// Miara_Dodaj, Indeksy_Utworz] and Maximum grows by 2; a list starting with
        /// BazaDanych_Utworz gets only the trailing Indeksy_Utworz; a list that already starts with
        /// a drop and ends with a create is left as it is.
        /// </summary>
        private void DodajOperacjeNaIndeksach(Model model, IList<IOperacja> operacje, ExcelConnector.IPostepOperacji po)
        {
            // With no model there are no dimensions to index, so the list is left untouched.
            if(model == null) return;

            if (operacje.Count > 0)
            {
                // A freshly created database has no indexes to drop, and a list that already
                // begins with a drop step does not get a second one.
                if(!(operacje[0] is BazaDanych_Utworz) && !(operacje[0] is Indeksy_Usun))
                {
                    operacje.Insert(0, new Indeksy_Usun(model.Wymiary));
                    if (po != null) ++po.Maximum;
                }

                if (!(operacje[operacje.Count - 1] is Indeksy_Utworz))
                {
                    operacje.Add(new Indeksy_Utworz(model.Wymiary));
                    if (po != null) ++po.Maximum;
                }
            }
            else if(model.Wymiary.Count > 0)
            {
                // An empty list for a model with dimensions becomes a plain index rebuild, drop
                // followed by create.
                operacje.Add(new Indeksy_Usun(model.Wymiary));
                operacje.Add(new Indeksy_Utworz(model.Wymiary));
                if (po != null) po.Maximum += 2;
            }
        }

        /// <summary>
        /// Zwraca poprawion¹ strukturê fizyczn¹ obiektu Model.
        /// </summary>
        /// <param name="bd">Obiekt reprezentuj¹cy fizyczn¹ bazê danych modelu.</param>
        /// <param name="bdSW">Obiekt reprezentuj¹cy fizyczn¹ bazê danych wspólnych wymiarów.</param>
        public void ZwrocPoprawionaFizycznaStrukture(out BazaDanych bd, out BazaDanych bdSW)
        {
            // Both descriptions are built up front; bdSW is used only to tell whether a table
            // referenced from _dane lives in the repository, and is handed back to the caller
            // unchanged.
            bd = new BazaDanych(_nazwaBazyDanychSQL, _serwerDanych);
            bdSW = new BazaDanych("MireMex", _serwerDanych); //przyda siê do opracjowania operacji importowania wspólnego wymiaru.

            try
            {
                // The whole reconciliation runs on a connection to the model database, so
                // unqualified statements and the constraint helpers act on that database.
                if (bd.SerwerDanych.Polaczony(bd.NazwaSQLBazyModelu) || bd.SerwerDanych.Polacz(bd.NazwaSQLBazyModelu))
                {
                    //----- Usuñ brakuj¹ce tabele z³¹czeniowe do wspólnego wymiaru ---------------------------
                    Tabela dane = bd["_dane"];

                    if (dane != null)
                    {
                        // Each table referenced by a _dane foreign key is checked; the name model
                        // is mapped to the _model table before the lookup.
                        foreach (string tabela in dane.ListaTabelReferencyjnych())
                        {
                            string tabelaReferowana = tabela;

                            if (tabela == "model")
                                tabelaReferowana = "_model";
                            // A reference whose table exists neither in the model database nor as
                            // a _ww_ table in the repository is removed: its foreign key is
                            // dropped, _dane is emptied and the _<name>_id column is dropped. For
                            // example a _dane column _kraj_id with neither kraj nor _ww_kraj
                            // present goes away.
                            if (bd[tabelaReferowana] == null && bdSW["_ww_" + tabelaReferowana] == null)
                            {  //referowana tabela nie istnieje w _Świecie Zmiennych_ ani w bazie modelu
                                
                                //wyci¹gniecie referencji z bazy modelu
                                DropAllConstraintsRelatedToTableColumn(@"_dane", @"_" + tabela + "_id");

                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                TRUNCATE TABLE [{0}].[dbo].[_dane]
                                ", _nazwaBazyDanychSQL));

                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                ALTER TABLE [{0}].[dbo].[_dane]
                                DROP COLUMN [_{1}_id]
                                ", _nazwaBazyDanychSQL, tabela));
                            }
                        }
                    }
                    else
                    {
                        // A missing _dane is created the same way database creation builds it, and
                        // a Tabela holding only its id column is built so the checks below can run
                        // on it.
                        _serwerDanych.ExecuteNonQuery(string.Format(@"
                            CREATE TABLE [{0}].[dbo].[_dane](
	                            [id] [int] IDENTITY(1,1) NOT NULL,
                            CONSTRAINT [PK_dane] PRIMARY KEY CLUSTERED
                            (
	                            [id] ASC
                            )WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                            ) ON [PRIMARY]
                            ", _nazwaBazyDanychSQL));

                        dane = new Tabela("_dane", new List<Kolumna>(
                            new Kolumna[]
                            { 
                                new Kolumna("id", MireMex.Model.Struktura.TypWartosci.twLiczba, false)
                            }));
                    }
                    
                    Tabela model = bd["_model"];
                    if(model != null)
                    {
                        // The business-model tree needs _model with id, _model_id and wartosc,
                        // plus a _model_id column in _dane; if any part is missing, the whole tree
                        // structure is removed.
                        if(!model.PosiadaKolumneONazwie("id") || !model.PosiadaKolumneONazwie("_model_id") || !model.PosiadaKolumneONazwie("wartosc")
                            || !dane.PosiadaKolumneONazwie("_model_id"))
                        {
                            // The column's foreign key goes first and _dane is emptied before its
                            // _model_id column is dropped.
                            if(dane.PosiadaKolumneONazwie("_model_id"))
                            {
                                DropAllConstraintsRelatedToTableColumn(@"_dane", @"_model_id");

                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                TRUNCATE TABLE [{0}].[dbo].[_dane]
                                ", _nazwaBazyDanychSQL));

                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                ALTER TABLE [{0}].[dbo].[_dane]
                                DROP COLUMN [_model_id]
                                ", _nazwaBazyDanychSQL));
                            }

                            // Foreign keys in both directions, including the table's
                            // self-reference, are dropped before DROP TABLE.
                            DropAllConstraintsRelatedToTable("_model");

                            _serwerDanych.ExecuteNonQuery(string.Format(@"
                            DROP TABLE [{0}].[dbo].[_model]
                            ", _nazwaBazyDanychSQL));
                        }
                    }

                    //---------------------------------------------------------------------------------
                    List<string> tabeleDoUsuniecia = new List<string>();
                    // Starts from every table except _dane, _model and the permission tables;
                    // tables found to be in use are taken off this list below, and whatever
                    // remains at the end is dropped.
                    foreach (Tabela t in bd.Tabele)
                    {
                        if(t.Nazwa == "_dane")
                            continue;
                        if(t.Nazwa == "_model")
                            continue;

                        //---- Prawa dostêpu Atrybuty / Miary -------------------------
                        if (t.Nazwa == "_uprawnienia_do_atrybutowWymiarow") continue;
                        if (t.Nazwa == "_uprawnienia_do_miar") continue;
                        //---- Prawa dostêpu Atrybuty / Miary -------------------------
                        if (t.Nazwa == "_uprawnienia_uzytkownik") continue;
                        if (t.Nazwa == "_uprawnienia_miara") continue;
                        if (t.Nazwa == "_uprawnienia_grupa") continue;
                        if (t.Nazwa == "_uprawnienia_atrybutWymiaru") continue;


                        tabeleDoUsuniecia.Add(t.Nazwa);
                    }

                    //----- Nie usuwaj referencji do wspólnych wymiarów -------------------------
                    foreach (Tabela t in bd.Tabele)
                    {
                        // A table that references nothing and has id and wartosc is treated as the
                        // root of an attribute chain. The walk follows ZnajdzTabeleReferujaca from
                        // each table to the one referencing it, collecting tables, until it
                        // reaches _dane or a table lacking id or wartosc. Example: kraj ← miasto ←
                        // _dane collects kraj and miasto.
                        if(tabeleDoUsuniecia.Contains(t.Nazwa))//referencja wewntêrzna
                        if(t.ListaTabelReferencyjnych().Count == 0 && t["id"] != null && t["wartosc"] != null)
                        {
                            List<string> skladowe = new List<string>();
                            Tabela referenta = t;
                            while(referenta != null && referenta.Nazwa != "_dane" && referenta["id"] != null && referenta["wartosc"] != null)
                            {
                                skladowe.Add(referenta.Nazwa);
                                // Every collected table leaves the drop list immediately, so the
                                // last loop never handles it; whether it is dropped is decided
                                // right after the walk.
                                tabeleDoUsuniecia.Remove(referenta.Nazwa);
                                referenta = bd.ZnajdzTabeleReferujaca(referenta.Nazwa);
                            }

                            // When the chain does not end at _dane, as with kraj ← miasto and
                            // nothing referencing miasto, every collected table is dropped here
                            // together with its constraints.
                            if(referenta == null || referenta.Nazwa != "_dane")//referencja zewnêtrzna, nie mo¿na usun¹æ
                            {
                                foreach (string s in skladowe)
                                {
                                    string tmp = s;
                                    DropAllConstraintsRelatedToTable(tmp);
                                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                                        DROP TABLE [{0}].[dbo].[{1}]
                                        ", _nazwaBazyDanychSQL, tmp));
                                    tabeleDoUsuniecia.Remove(tmp);
                                }
                            }
                            else //referencja wewnêtrzna
                            {
                                // A chain ending at _dane is kept whole, as in the kraj ← miasto ←
                                // _dane example.
                                foreach (string s in skladowe)
                                {
                                    string tmp = s;
                                    tabeleDoUsuniecia.Remove(tmp);
                                }
                            }
                        }
                    }
                    //----- Nie usuwaj referencji do wspólnych wymiarów -------------------------

                    foreach (Tabela t in bd.Tabele)
                    {
                        // What is left are tables not reached by any walk from a root, such as
                        // tables lacking id or wartosc; if _dane references one, that foreign key,
                        // all _dane rows and the _<name>_id column go first, then the table
                        // itself.
                        if(tabeleDoUsuniecia.Contains(t.Nazwa))
                        {
                            //Tabela bez referencji. Usun wszystkie referencje
                            if(dane.PosiadaReferencjeNaTabele(t.Nazwa))
                            {
                                DropAllConstraintsRelatedToTableColumn(@"_dane", @"_" + t.Nazwa + "_id");

                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                TRUNCATE TABLE [{0}].[dbo].[_dane]
                                ", _nazwaBazyDanychSQL));

                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                ALTER TABLE [{0}].[dbo].[_dane]
                                DROP COLUMN [_{1}_id]
                                ", _nazwaBazyDanychSQL, t.Nazwa));
                            }
                            //---usun tabele---
                            DropAllConstraintsRelatedToTable(t.Nazwa);
                            //---
                            _serwerDanych.ExecuteNonQuery(string.Format(@"
                            DROP TABLE [{0}].[dbo].[{1}]
                            ", _nazwaBazyDanychSQL, t.Nazwa));
                        }
                    }
                    //---------------------------------------------------------------------------------
                }
            }
            catch{ }
            finally
            {
                // The disconnect runs whether the reconciliation finished or an error ended it;
                // errors inside the try are discarded, so the caller gets the descriptions either
                // way.
                bd.SerwerDanych.Rozlacz();
            }

            // bd is rebuilt after the drops so the caller receives the model database as it is
            // now; bdSW is not rebuilt because nothing in the repository is changed here.
            bd = new BazaDanych(_nazwaBazyDanychSQL, _serwerDanych);
        }

        #region Operacje
        /// <summary>
        /// Index handlers act only on a model database and do nothing in repository mode.
        /// Statements use unqualified names, so the model database must be current, which the first
        /// pass ensures. For each dimension the chain from wymiar.AtrybutWymiaru is followed
        /// through AtrybutPodrzedny to the leaf; each table loses its _&lt;name&gt;_idx and, below
        /// the root, its _&lt;name&gt;_idx_ref. IF EXISTS lets a missing index pass.
        /// </summary>
        private void Indeksy_Usun(Operacje.Indeksy_Usun operacja)
        {
            if(_bazaDanychModelu)
            {
                // BEGIN TRAN and COMMIT are sent as separate batches on the same connection, so
                // the drops between them commit together.
                _serwerDanych.ExecuteNonQuery(@"BEGIN TRAN");
                _serwerDanych.ExecuteNonQuery(@"IF EXISTS (SELECT * FROM sys.indexes WHERE name='_dane_idx' AND object_id = OBJECT_ID('_dane')) DROP INDEX [_dane].[_dane_idx]");
                foreach(Wymiar wymiar in operacja.ListaWymiarow)
                {
                    for(AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                    {
                        _serwerDanych.ExecuteNonQuery(string.Format(@"IF EXISTS (SELECT * FROM sys.indexes WHERE name='_{0}_idx' AND object_id = OBJECT_ID('{0}')) DROP INDEX [{0}].[_{0}_idx]", atrybut.NazwaSQL));
                        if(atrybut.AtrybutNadrzedny != null) _serwerDanych.ExecuteNonQuery(string.Format(@"IF EXISTS (SELECT * FROM sys.indexes WHERE name='_{0}_idx_ref' AND object_id = OBJECT_ID('{0}')) DROP INDEX [{0}].[_{0}_idx_ref]", atrybut.NazwaSQL));
                    }
                }
                _serwerDanych.ExecuteNonQuery("COMMIT");
            }
        }

        /// <summary>
        /// Mirrors Indeksy_Usun: every attribute table gets an index on wartosc and, below the
        /// root, one on its parent key column; IF NOT EXISTS skips indexes already present.
        /// </summary>
        private void Indeksy_Utworz(Operacje.Indeksy_Utworz operacja)
        {
            if (_bazaDanychModelu)
            {
                _serwerDanych.ExecuteNonQuery(@"BEGIN TRAN");

                //domyœlne
                foreach (Wymiar wymiar in operacja.ListaWymiarow)
                {
                    for (AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                    {                        
                        _serwerDanych.ExecuteNonQuery(string.Format(@"IF NOT EXISTS (SELECT * FROM sys.indexes WHERE name='_{0}_idx' AND object_id = OBJECT_ID('{0}')) CREATE INDEX [_{0}_idx] ON [{0}] (wartosc)", atrybut.NazwaSQL));
                        if (atrybut.AtrybutNadrzedny != null) _serwerDanych.ExecuteNonQuery(string.Format(@"IF NOT EXISTS (SELECT * FROM sys.indexes WHERE name='_{0}_idx_ref' AND object_id = OBJECT_ID('{0}')) CREATE INDEX [_{0}_idx_ref] ON [{0}] (_{1}_id)", atrybut.NazwaSQL, atrybut.AtrybutNadrzedny.NazwaSQL));
                    }
                }
                _serwerDanych.ExecuteNonQuery(@"COMMIT");


                //------- Wyznacz indeks z³o¿ony z wymiarów -------
                //wymiary o liczebnoœci nie wiêkszej ni¿ minimalny próg nie s¹ brane do indeksu.
                //---------------------------------------------------------------------

                List<LicznoscWymiaru> liczebnoscWymiarowDoIndeksu = new List<LicznoscWymiaru>();
                // Only each dimension's leaf table is counted, because _dane carries a key column
                // for the leaf attribute only.
                foreach (Wymiar wymiar in operacja.ListaWymiarow)
                {
                    object liczbaRekordow = _serwerDanych.ExecuteScalar(string.Format(@"SELECT COUNT(*) AS ILOSC FROM [{0}]", wymiar.Leaf.NazwaSQL));
                    int liczba = Lib.Conv.ToInt32(liczbaRekordow, false, 0);
                    // A dimension qualifies for the composite index only with more rows than the
                    // configured minimum; one at exactly the minimum is left out.
                    if (liczba > Managers.MenadzerKonfiguracji.Instance.Consts.MinimalnyProgDlaWymiaruWIndeksieTabeliDane)
                        liczebnoscWymiarowDoIndeksu.Add(new LicznoscWymiaru() { NazwaSql = wymiar.Leaf.NazwaSQL, Licznosc = Conv.ToInt32(liczbaRekordow) });
                }

                // Returning here leaves _dane without a composite index; the per-attribute indexes
                // above are already committed.
                if (liczebnoscWymiarowDoIndeksu.Count == 0) return; //skoro wszystkie wymiary maj¹ mniejsz¹ liczebnoœæ ni¿ minimalny wymóg dodania do indeksu to ¿aden nie zostanie dodany.

                //------- Posortuj malej¹co wymiary wed³ug liczebnoœci
                liczebnoscWymiarowDoIndeksu.Sort(delegate(LicznoscWymiaru a, LicznoscWymiaru b)
                {
                    // Sorts by row count, largest first, so the biggest dimensions lead the
                    // composite index.
                    return a.Licznosc > b.Licznosc ? -1 : 1;
                });

                // Example: leaf counts a=500, b=20 and c=3000, with minimum 100 and maximum 2,
                // give the sorted list c, a and the index columns [_c_id],[_a_id]; b was excluded
                // by the minimum.
                List<string> wymaryNiezbedneWIndeksie = new List<string>();
                //------- Wyznacz listê wymiarów sk³adowych w indeksie
                for (int i = 0; i < Managers.MenadzerKonfiguracji.Instance.Consts.MaksymalnaIloscWymiarowWIndeksieTabeliDane && i < liczebnoscWymiarowDoIndeksu.Count; i++)
                    wymaryNiezbedneWIndeksie.Add(@"[_" + liczebnoscWymiarowDoIndeksu[i].NazwaSql + @"_id]");


                //------- Dodaj z³o¿ony indeks do wymiarów -------
                string operacjaDDL_DodajZlozonyIndeksDoWymiarow = @"IF NOT EXISTS (SELECT * FROM sys.indexes WHERE name='_dane_idx' AND object_id = OBJECT_ID('_dane')) CREATE INDEX [_dane_idx] ON [_dane] (" + string.Join(@",", wymaryNiezbedneWIndeksie.ToArray()) + @")";
                _serwerDanych.ExecuteNonQuery(@"BEGIN TRAN");
                // _dane_idx is created only if missing; because the first pass starts with
                // Indeksy_Usun, an index from an earlier run has been dropped by now and is
                // rebuilt with the current column choice.
                _serwerDanych.ExecuteNonQuery(operacjaDDL_DodajZlozonyIndeksDoWymiarow);
                _serwerDanych.ExecuteNonQuery(@"COMMIT");
            }
        }

        /// <summary>
        /// Adds a dimension attribute table. _dane is emptied first because, in a model database,
        /// it receives a NOT NULL key column without a default. A new child makes its parent stop
        /// being the leaf, so the parent's _dane key and column are removed first. Example: adding
        /// miasto under kraj drops _dane._kraj_id, creates miasto with _kraj_id, links
        /// FK_miasto_kraj, then adds _dane._miasto_id with FK_dane_miasto.
        /// </summary>
        private void AtrybutWymiaru_Dodaj(Operacje.AtrybutWymiaru_Dodaj operacja)
        {
            TruncateData();
            
            if(operacja.NazwaNadrzednego != null && _bazaDanychModelu)
            {
                DropConstraint("_dane", @"FK_dane_" + operacja.NazwaNadrzednego);
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [{0}].[dbo].[_dane] DROP COLUMN [_{1}_id]", _nazwaBazyDanychSQL, operacja.NazwaNadrzednego));
            }

            // Layout shared by attribute tables: identity id, an optional parent key column, the
            // typed wartosc column and an optional sort column.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
	            CREATE TABLE [{0}].[dbo].[{1}](
		            [id] [int] IDENTITY(1,1) NOT NULL,
		            {2}
	                [wartosc] [{3}] {4} NOT NULL,
	                {5}	
	            CONSTRAINT [PK_{1}] PRIMARY KEY CLUSTERED
	            (
		            [id] ASC
	            )WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
	            ) ON [PRIMARY]",
                _nazwaBazyDanychSQL,
                _prefix + operacja.Nazwa,
                operacja.NazwaNadrzednego != null ? "[_" + operacja.NazwaNadrzednego + "_id] [int] NOT NULL," : "",
                TypWartosci(operacja.Typ),
                DokladnoscWartosci(operacja.Typ),
                operacja.KolumnaSortowania ? "[sort] [int] NOT NULL," : ""));

            // Foreign-key names use the unprefixed names while the tables carry the prefix, for
            // example FK_miasto_kraj on _ww_miasto in repository mode.
            if(operacja.NazwaNadrzednego != null)
                AddConstraint(_prefix + operacja.Nazwa, @"FK_" + operacja.Nazwa + @"_" + operacja.NazwaNadrzednego, _prefix + operacja.NazwaNadrzednego);

            if(_bazaDanychModelu)
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [{0}].[dbo].[_dane]
                    ADD [_{1}_id] [int] NOT NULL", _nazwaBazyDanychSQL, operacja.Nazwa));
                AddConstraint(@"_dane", @"FK_dane_" + operacja.Nazwa, operacja.Nazwa);
            }
        }

        /// <summary>
        /// Renames or retypes an attribute table. Every foreign key on or to the old table is
        /// dropped first, then restored under the new name: the incoming one from the direct child
        /// table, or from _dane when the attribute is the leaf, and the outgoing one to the parent.
        /// A same-type change keeps the rows through sp_rename; a type change empties _dane and the
        /// child tables and recreates the table empty.
        /// </summary>
        private void AtrybutWymiaru_Edytuj(AtrybutWymiaru_Edytuj operacja)
        {
            //Ustal czy Typ for musi byæ przekonwertwoany, jeœli tak to usuñ zale¿noœci tabeli wymiaru.
            if(operacja.TypNowy != operacja.TypPoprzedni)
                TruncateData();

            DropAllConstraintsRelatedToTable(_prefix + operacja.NazwaPoprzednia);

            if(operacja.TypNowy == operacja.TypPoprzedni)
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    EXEC [{0}].dbo.sp_rename '{1}','{2}'", _nazwaBazyDanychSQL, _prefix + operacja.NazwaPoprzednia, _prefix + operacja.NazwaNowa));
            }
            else
            {
                //zabezpiecz wiêzy integralnoœci danych w tabelach podrzêdnych.
                for (int i = operacja.NazwyPodrzednych.Count - 1; i > -1; i--)
                {
                    // Child tables are emptied from the last listed one back to the first, so no
                    // child row is left holding a key into the table about to be recreated.
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        TRUNCATE TABLE [{0}].[dbo].[{1}]", _nazwaBazyDanychSQL, _prefix + operacja.NazwyPodrzednych[i]));
                }

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    DROP TABLE [{0}].[dbo].[{1}]", _nazwaBazyDanychSQL, _prefix + operacja.NazwaPoprzednia));

                _serwerDanych.ExecuteNonQuery(string.Format(@"
	                CREATE TABLE [{0}].[dbo].[{1}](
		                [id] [int] IDENTITY(1,1) NOT NULL,
		                {2}
	                    [wartosc] [{3}] {4} NOT NULL,
	                    {5}	
	                CONSTRAINT [PK_{1}] PRIMARY KEY CLUSTERED
	                (
		                [id] ASC
	                )WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
	                ) ON [PRIMARY]",
                _nazwaBazyDanychSQL,
                _prefix + operacja.NazwaNowa,
                operacja.NazwaNadrzednego != null ? "[_" + operacja.NazwaNadrzednego + "_id] [int] NOT NULL," : "",
                TypWartosci(operacja.TypNowy),
                DokladnoscWartosci(operacja.TypNowy),
                operacja.KolumnaSortowania ? "[sort] [int] NOT NULL," : ""));
            }

            // No child tables means this attribute is the leaf, so the reference to restore comes
            // from _dane.
            if (operacja.NazwyPodrzednych.Count == 0)
            {
                if(_bazaDanychModelu)
                {
                    if (operacja.NazwaPoprzednia != operacja.NazwaNowa)
                    {
                        // The _dane column follows the rename, for example _kraj_id becomes
                        // _panstwo_id when kraj is renamed to panstwo.
                        _serwerDanych.ExecuteNonQuery(string.Format(@"
                            EXEC [{0}].dbo.sp_rename '[_dane].[_{1}_id]','_{2}_id','COLUMN'", _nazwaBazyDanychSQL, operacja.NazwaPoprzednia, operacja.NazwaNowa));
                    }

                    AddConstraint(@"_dane", @"FK_dane_" + operacja.NazwaNowa, operacja.NazwaNowa);
                }
            }
            else
            {
                if (operacja.NazwaPoprzednia != operacja.NazwaNowa)
                {
                    // Only the first listed child's parent key column is renamed and relinked;
                    // that entry is taken as the direct child of this attribute.
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        EXEC [{0}].dbo.sp_rename '[{1}].[_{2}_id]','_{3}_id','COLUMN'", 
                        _nazwaBazyDanychSQL, 
                        _prefix + operacja.NazwyPodrzednych[0],
                        operacja.NazwaPoprzednia,
                        operacja.NazwaNowa));
                }

                AddConstraint(_prefix + operacja.NazwyPodrzednych[0], @"FK_" + operacja.NazwyPodrzednych[0] + @"_" + operacja.NazwaNowa, _prefix + operacja.NazwaNowa);
            }

            if(operacja.NazwaNadrzednego != null)
                AddConstraint(_prefix + operacja.NazwaNowa, @"FK_" + operacja.NazwaNowa + @"_" + operacja.NazwaNadrzednego, _prefix + operacja.NazwaNadrzednego);
        }

        /// <summary>
        /// Removes an attribute table, its parent link and, in a model database, its _dane column.
        /// If the attribute had a parent, the parent becomes the leaf again, so _dane gets
        /// _&lt;parent&gt;_id and FK_dane_&lt;parent&gt; back; _dane was emptied first because that
        /// column is NOT NULL.
        /// </summary>
        private void AtrybutWymiaru_Usun(Operacje.AtrybutWymiaru_Usun operacja)
        {
            TruncateData();
            
            if(operacja.NazwaNadrzednego != null)
                DropConstraint(_prefix + operacja.Nazwa, @"FK_" + operacja.Nazwa + @"_" + operacja.NazwaNadrzednego);

            if (_bazaDanychModelu)
            {
                DropConstraint("_dane", @"FK_dane_" + operacja.Nazwa);

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [{0}].[dbo].[_dane] DROP COLUMN [_{1}_id]", _nazwaBazyDanychSQL, operacja.Nazwa));
            }

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                DROP TABLE [{0}].[dbo].[{1}]", _nazwaBazyDanychSQL, _prefix + operacja.Nazwa));


            if (operacja.NazwaNadrzednego != null)
            {
                if (_bazaDanychModelu)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        ALTER TABLE [{0}].[dbo].[_dane]
                        ADD [_{1}_id] [int] NOT NULL", _nazwaBazyDanychSQL, operacja.NazwaNadrzednego));
                    AddConstraint("_dane", @"FK_dane_" + operacja.NazwaNadrzednego, operacja.NazwaNadrzednego);
                }
            }
        }

        /// <summary>
        /// Links this model to a shared dimension instead of creating a table. The repository row
        /// pairs the model's id with the shared dimension's id; the 1=1 join combines every
        /// matching model row with every matching attribute row, so one model and one attribute of
        /// that name give exactly one link. The new _dane column gets no foreign key, as SQL Server
        /// foreign keys cannot reference a table in another database.
        /// </summary>
        private void AtrybutWymiaruWspolnego_Dodaj(Operacje.AtrybutWymiaruWspolnego_Dodaj operacja)
        {
            if (!_bazaDanychModelu) return;

            TruncateData();

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                INSERT INTO [MireMex].[dbo].[wspolnyWymiar_model]
                    (model_id,wspolnyWymiar_id)
                SELECT
                    m.id,a.wspolnyWymiar_id
                FROM
                   [MireMex].[dbo].[wspolnyAtrybutWymiaru] a 
                        inner join [MireMex].[dbo].[model] m on 1=1
                WHERE
                        m.nazwaSQL = '{0}'
                    and a.nazwa = '{1}'"
                , EscapeLiteral(_nazwaBazyDanychSQL)
                , EscapeLiteral(operacja.Nazwa)));

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_dane]
                ADD [_{1}_id] [int] NOT NULL", _nazwaBazyDanychSQL, operacja.Nazwa));
        }

        private void AtrybutWymiaruWspolnego_Usun(Operacje.AtrybutWymiaruWspolnego_Usun operacja)
        {
            if (!_bazaDanychModelu) return;

            TruncateData();

            // Deletes only the link rows whose model has this database's name and whose shared
            // dimension owns an attribute with the given name; the _dane column goes afterwards.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                DELETE FROM [MireMex].[dbo].[wspolnyWymiar_model]
                WHERE id in
                (
                    SELECT
                        wm.id
                    FROM
                        [MireMex].[dbo].[wspolnyWymiar_model] wm
                            inner join [MireMex].[dbo].[wspolnyAtrybutWymiaru] a on wm.wspolnyWymiar_id = a.wspolnyWymiar_id
                            inner join [MireMex].[dbo].[model] m on wm.model_id = m.id
                    WHERE
                            m.nazwaSQL = '{0}'
                        and a.nazwa = '{1}'
                )"
                , EscapeLiteral(_nazwaBazyDanychSQL) 
                , EscapeLiteral(operacja.Nazwa)));

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_dane]
                DROP COLUMN [_{1}_id]", _nazwaBazyDanychSQL, operacja.Nazwa));
        }

        /// <summary>
        /// Measures are nullable _dane columns, so adding one needs no TRUNCATE, unlike the
        /// attribute key columns.
        /// </summary>
        private void Miara_Dodaj(Operacje.Miara_Dodaj operacja)
        {
            if(!_bazaDanychModelu) return;

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_dane]
                ADD [{1}] [{2}] {3} NULL", _nazwaBazyDanychSQL, operacja.Nazwa, TypWartosci(operacja.Typ), DokladnoscWartosci(operacja.Typ)));
        }

        private void Miara_Edytuj(Operacje.Miara_Edytuj operacja)
        {
            if (!_bazaDanychModelu) return;

            // A same-type change keeps the values through a column rename; a type change drops and
            // re-adds the column, so its values are lost and the new column holds NULL.
            if (operacja.TypNowy == operacja.TypPoprzedni)
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    EXEC [{0}].dbo.sp_rename '[_dane].[{1}]','{2}','COLUMN'", _nazwaBazyDanychSQL, operacja.NazwaPoprzednia, operacja.NazwaNowa));
            }
            else
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [{0}].[dbo].[_dane]
                    DROP COLUMN [{1}]", _nazwaBazyDanychSQL, operacja.NazwaPoprzednia));

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [{0}].[dbo].[_dane]
                    ADD [{1}] [{2}] {3} NULL", _nazwaBazyDanychSQL, operacja.NazwaNowa, TypWartosci(operacja.TypNowy), DokladnoscWartosci(operacja.TypNowy)));
            }
        }

        private void Miara_Usun(Operacje.Miara_Usun operacja)
        {
            if(!_bazaDanychModelu) return;

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_dane]
                DROP COLUMN [{1}]", _nazwaBazyDanychSQL, operacja.Nazwa));
        }
        
        /// <summary>
        /// Creates the business-model tree: _model rows point at their parent through the nullable
        /// _model_id, checked by a self-referencing foreign key. _dane gets a NOT NULL _model_id,
        /// so it is emptied first; AddConstraint derives that column from _model by stripping the
        /// leading underscore.
        /// </summary>
        private void ModelBiznesowy_Dodaj()
        {
            if(!_bazaDanychModelu) return;

            TruncateData();

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                CREATE TABLE [{0}].[dbo].[_model](
	                [id] [int] IDENTITY(1,1) NOT NULL,
	                [_model_id] [int] NULL,
	                [wartosc] [varchar](128) COLLATE Polish_CI_AS NOT NULL,
                CONSTRAINT [PK_model] PRIMARY KEY CLUSTERED
                (
	                [id] ASC
                )WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                ) ON [PRIMARY]", _nazwaBazyDanychSQL));

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_model] WITH CHECK ADD CONSTRAINT [FK__model__model] FOREIGN KEY([_model_id])
                REFERENCES [{0}].[dbo].[_model] ([id])", _nazwaBazyDanychSQL));

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_model] CHECK CONSTRAINT [FK__model__model]", _nazwaBazyDanychSQL));

            _serwerDanych.ExecuteNonQuery(string.Format(@"               
	            ALTER TABLE [{0}].[dbo].[_dane]
	            ADD [_model_id] [int] NOT NULL", _nazwaBazyDanychSQL));
            
            AddConstraint(@"_dane", @"FK_dane_model", @"_model");
        }

        private void ModelBiznesowy_Usun()
        {
            if(!_bazaDanychModelu) return;

            TruncateData();

            // The _dane reference and its column are removed before the _model table they point
            // at.
            DropConstraint(@"_dane", @"FK_dane_model");
            
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_dane] DROP COLUMN [_model_id]", _nazwaBazyDanychSQL));

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_model] DROP CONSTRAINT [FK__model__model]", _nazwaBazyDanychSQL));

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                DROP TABLE [{0}].[dbo].[_model]", _nazwaBazyDanychSQL));
        }

        private void ModelBiznesowy_Element_Dodaj(Operacje.ModelBiznesowy_Element_Dodaj operacja)
        {
            if(!_bazaDanychModelu) return;

            // The parent is found by value, so element values act as keys, and with several rows
            // of that value the highest id wins. For a root the parent value is '', which normally
            // matches no row; MAX over no rows still yields one NULL row, so the element is
            // inserted with a NULL parent. Example: adding B under A inserts A's id with 'B'.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                INSERT INTO [{0}].[dbo].[_model]
	                (_model_id, wartosc)
                SELECT max(isnull(id,null)),'{1}' from [{0}].[dbo].[_model] where wartosc = '{2}'", _nazwaBazyDanychSQL, 
                operacja.WartoscElementu.Replace("'","''"), operacja.WartoscElementuNadrzednego == null ? "" : operacja.WartoscElementuNadrzednego.Replace("'","''")));

            if (operacja.WartoscElementuNadrzednego != null)
            {
                object idNadrzednego = _serwerDanych.ExecuteScalar(string.Format(@"
                        SELECT id FROM [{0}].[dbo].[_model] WHERE wartosc = '{1}'",
                    _nazwaBazyDanychSQL, operacja.WartoscElementuNadrzednego.Replace("'", "''")));

                // Once the parent has a child it is no longer a leaf, so the fact rows attached to
                // it in _dane are deleted.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    DELETE FROM [{0}].[dbo].[_dane]
                    WHERE [_model_id] = {1}", _nazwaBazyDanychSQL, Conv.ToInt32(idNadrzednego))); //problem z wielodostêpem niestety. 
            }
        }

        private void ModelBiznesowy_Element_Edytuj(Operacje.ModelBiznesowy_Element_Edytuj operacja)
        {
            if (!_bazaDanychModelu) return;

            // Every row carrying the old value is renamed; ids stay the same, so _dane keeps its
            // references.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                UPDATE [{0}].[dbo].[_model] SET 
	                wartosc = '{2}'
                WHERE wartosc = '{1}'", _nazwaBazyDanychSQL,
                operacja.WartoscElementuPoprzednia.Replace("'", "''"), 
                operacja.WartoscElementuNowa.Replace("'", "''")));
        }

        private void ModelBiznesowy_Element_Przenies(Operacje.ModelBiznesowy_Element_Przenies operacja)
        {
            // Moving sets the element's parent id from a lookup by value; with no parent the
            // lookup of '' normally finds nothing, the subquery yields NULL and the element
            // becomes a root.
            if (!_bazaDanychModelu) return;

            //nie ma potrzeby kasowaæ danych. id reprezentuje sta³y ci¹g.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                UPDATE m SET 
	                m.[_model_id] = (SELECT id FROM [{0}].[dbo].[_model] WHERE wartosc = '{2}')
                FROM [{0}].[dbo].[_model] m
                WHERE m.wartosc = '{1}'", _nazwaBazyDanychSQL, 
                operacja.WartoscElementu.Replace("'", "''"),
                operacja.WartoscElementuNadrzednego == null ? "" : operacja.WartoscElementuNadrzednego.Replace("'", "''")));

            // The new parent's own fact rows are deleted as in ModelBiznesowy_Element_Dodaj, since
            // it now has a child.
            if (operacja.WartoscElementuNadrzednego != null)
            {
                object idNadrzednego = _serwerDanych.ExecuteScalar(string.Format(@"
                        SELECT id FROM [{0}].[dbo].[_model] 
                        WHERE wartosc = '{1}'", 
                    _nazwaBazyDanychSQL, operacja.WartoscElementuNadrzednego.Replace("'", "''")));
                if (Conv.ToInt32(idNadrzednego) != int.MinValue)  //mo¿e zwróciæ null - czyli to nie jest element hierarchiczny.
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        DELETE FROM [{0}].[dbo].[_dane]
                        WHERE [_model_id] = {1}", _nazwaBazyDanychSQL, Conv.ToInt32(idNadrzednego))); //problem z wielodostêpem niestety. 
                }
            }
        }

        private void ModelBiznesowy_Element_Usun(Operacje.ModelBiznesowy_Element_Usun operacja)
        {
            if (!_bazaDanychModelu) return;

            // Fact rows go first because _dane._model_id references _model; then every element
            // with that value is deleted.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                DELETE FROM [{0}].[dbo].[_dane]
                WHERE [_model_id] = (select id from [{0}].[dbo].[_model] where wartosc = '{1}')", 
                _nazwaBazyDanychSQL, operacja.WartoscElementu.Replace("'", "''")));

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                DELETE FROM [{0}].[dbo].[_model]
                WHERE wartosc = '{1}'",
                _nazwaBazyDanychSQL, operacja.WartoscElementu.Replace("'", "''")));
        }

        /// <summary>
        /// The hierarchy list runs from the root attribute to the target, which is the last entry
        /// and receives the new value. A single entry inserts straight into that table. With more
        /// entries the ancestors are joined through their parent keys and filtered by their values,
        /// and the new row takes the matched id of the second-to-last entry. A Sort of int.MinValue
        /// means no sort value is written.
        /// </summary>
        private void WartoscAtrybutuWymiaru_Dodaj(Operacje.WartoscAtrybutuWymiaru_Dodaj operacja)
        {
            //aktualnie funkcja nie obs³uguje relacji N..N

            if (operacja.ListaSkladnikowHierarchii.Count == 1)
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    INSERT INTO [{0}].[dbo].[{1}]
                        (wartosc{3})
                    SELECT {2}{4}",
                    _nazwaBazyDanychSQL,
                    _prefix + operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru),
                    operacja.Sort == int.MinValue ? "" : ",sort",
                    operacja.Sort == int.MinValue ? "" : "," + operacja.Sort));
            }
            else
            {
                // The target is the last entry; the referent, whose id fills the new row's parent
                // key, is the entry before it.
                SkladnikHierarchii atrybutDocelowy = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 1];
                SkladnikHierarchii atrybutReferenta = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 2];

                SkladnikHierarchii atrybutTymczasowy = null;
                string joinTables = "";
                string whereCondition = "";
                foreach (SkladnikHierarchii sh in operacja.ListaSkladnikowHierarchii)
                {
                    if (sh == atrybutDocelowy)
                        continue;
                    if (joinTables == "")
                        joinTables = string.Format(@"[{0}].[dbo].[{1}]", _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru);
                    else
                        joinTables += string.Format(@" INNER JOIN [{0}].[dbo].[{1}] on [{0}].[dbo].[{1}].[_{2}_id] = [{0}].[dbo].[{3}].[id]",
                            _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru, atrybutTymczasowy.NazwaAtrybutuWymiaru, _prefix + atrybutTymczasowy.NazwaAtrybutuWymiaru);

                    // Each ancestor adds an equality on its wartosc, so the whole path has to
                    // match, not just the direct parent.
                    if (whereCondition == "")
                        whereCondition = string.Format(@"[{0}].[dbo].[{1}].[wartosc] = {2}", _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));
                    else
                        whereCondition += string.Format(@" AND [{0}].[dbo].[{1}].[wartosc] = {2}", _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));

                    // atrybutTymczasowy remembers the previous table so the next join links this
                    // table's parent key column to that table's id.
                    atrybutTymczasowy = sh;
                }

                // Example with entries kraj 'A' and miasto 'B' in a model database: joinTables is
                // [db].[dbo].[kraj], the condition requires kraj.wartosc to equal A, and the
                // statement inserts B with kraj.id into miasto's wartosc and _kraj_id. If the
                // ancestor values match no row nothing is inserted; if they match several, one row
                // per match is inserted.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    INSERT INTO [{0}].[dbo].[{1}]
                        (wartosc,[_{2}_id]{6})
                    SELECT
                        {3},[{0}].[dbo].[{8}{2}].id{7}
                    FROM
                        {4}
                    WHERE
                        {5}",
                    _nazwaBazyDanychSQL,
                    _prefix + atrybutDocelowy.NazwaAtrybutuWymiaru,
                    atrybutReferenta.NazwaAtrybutuWymiaru,
                    FormatujWartosc(atrybutDocelowy.TypWartosciAtrybutuWymiaru, atrybutDocelowy.WartoscAtrybutuWymiaru),
                    joinTables, 
                    whereCondition,
                    operacja.Sort == int.MinValue ? "" : ",sort",
                    operacja.Sort == int.MinValue ? "" : "," + operacja.Sort,
                    _prefix));
            }
        }

        /// <summary>
        /// Uses the same join building as WartoscAtrybutuWymiaru_Dodaj, but the path includes the
        /// target table, so the update reaches only target rows whose own value and ancestors'
        /// values all match; the single-entry branch renames every row with the old value.
        /// </summary>
        private void WartoscAtrybutuWymiaru_Edytuj(Operacje.WartoscAtrybutuWymiaru_Edytuj operacja)
        {
            //aktualnie funkcja nie obs³uguje relacji N..N
            if (operacja.ListaSkladnikowHierarchii.Count == 1)
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    UPDATE [{0}].[dbo].[{1}] SET
                        wartosc = {3}
                    WHERE
                        wartosc = {2}",
                    _nazwaBazyDanychSQL,
                    _prefix + operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru),
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.NowaWartosc)));
            }
            else
            {
                SkladnikHierarchii atrybutDocelowy = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 1];

                SkladnikHierarchii atrybutTymczasowy = null;
                string joinTables = "";
                string whereCondition = "";
                foreach (SkladnikHierarchii sh in operacja.ListaSkladnikowHierarchii)
                {
                    if (joinTables == "")
                        joinTables = string.Format(@"[{0}].[dbo].[{1}]", _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru);
                    else
                        joinTables += string.Format(@" INNER JOIN [{0}].[dbo].[{1}] on [{0}].[dbo].[{1}].[_{2}_id] = [{0}].[dbo].[{3}].[id]",
                            _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru, atrybutTymczasowy.NazwaAtrybutuWymiaru, _prefix + atrybutTymczasowy.NazwaAtrybutuWymiaru);

                    if (whereCondition == "")
                        whereCondition = string.Format(@"[{0}].[dbo].[{1}].[wartosc] = {2}", _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));
                    else
                        whereCondition += string.Format(@" AND [{0}].[dbo].[{1}].[wartosc] = {2}", _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));

                    atrybutTymczasowy = sh;
                }

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    UPDATE [{0}].[dbo].[{1}] SET
                        wartosc = {4}
                    WHERE [id] IN (                        
                        SELECT
                            [{0}].[dbo].[{1}].[id]
                        FROM
                            {2}
                        WHERE
                            {3}
                    )",
                    _nazwaBazyDanychSQL,
                    _prefix + atrybutDocelowy.NazwaAtrybutuWymiaru,
                    joinTables,
                    whereCondition,
                    FormatujWartosc(atrybutDocelowy.TypWartosciAtrybutuWymiaru, operacja.NowaWartosc)));
            }
        }

        /// <summary>
        /// Fact rows referencing the value are deleted before the value row, because _dane points
        /// at it through _&lt;name&gt;_id. The id used for _dane comes from ExecuteScalar, that is
        /// the first row the lookup returns.
        /// </summary>
        private void WartoscAtrybutuWymiaru_Usun(Operacje.WartoscAtrybutuWymiaru_Usun operacja)
        {
            //aktualnie funkcja nie obs³uguje relacji N..N
            object idWartosciAtrybutuWymiaru;
            if (operacja.ListaSkladnikowHierarchii.Count == 1)
            {
                idWartosciAtrybutuWymiaru = _serwerDanych.ExecuteScalar(string.Format(@"
                        SELECT id FROM [{0}].[dbo].[{1}]
                        WHERE
                            wartosc = {2}",
                    _nazwaBazyDanychSQL,
                    _prefix + operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru)));

                // In repository mode there is no _dane table, so only the value row is removed.
                if (_bazaDanychModelu)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        DELETE FROM [{0}].[dbo].[_dane]
                        WHERE
                            [_{1}_id] = {2}",
                        _nazwaBazyDanychSQL,
                        operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                        Conv.ToInt32(idWartosciAtrybutuWymiaru)));
                }

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    DELETE FROM [{0}].[dbo].[{1}]
                    WHERE
                        wartosc = {2}",
                    _nazwaBazyDanychSQL,
                    _prefix + operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru)));
            }
            else
            {
                SkladnikHierarchii atrybutDocelowy = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 1];

                SkladnikHierarchii atrybutTymczasowy = null;
                string joinTables = "";
                string whereCondition = "";
                foreach (SkladnikHierarchii sh in operacja.ListaSkladnikowHierarchii)
                {
                    if (joinTables == "")
                        joinTables = string.Format(@"[{0}].[dbo].[{1}]", _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru);
                    else
                        joinTables += string.Format(@" INNER JOIN [{0}].[dbo].[{1}] on [{0}].[dbo].[{1}].[_{2}_id] = [{0}].[dbo].[{3}].[id]",
                            _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru, atrybutTymczasowy.NazwaAtrybutuWymiaru, _prefix + atrybutTymczasowy.NazwaAtrybutuWymiaru);

                    if (whereCondition == "")
                        whereCondition = string.Format(@"[{0}].[dbo].[{1}].[wartosc] = {2}", _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));
                    else
                        whereCondition += string.Format(@" AND [{0}].[dbo].[{1}].[wartosc] = {2}", _nazwaBazyDanychSQL, _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));

                    atrybutTymczasowy = sh;
                }

                // Here the path includes the target table, so the id taken is a target row matched
                // by every value on the path.
                idWartosciAtrybutuWymiaru = _serwerDanych.ExecuteScalar(string.Format(@"                    
                        SELECT
                            [{0}].[dbo].[{1}].[id]
                        FROM
                            {2}
                        WHERE
                            {3}",
                    _nazwaBazyDanychSQL,
                    _prefix + atrybutDocelowy.NazwaAtrybutuWymiaru,
                    joinTables,
                    whereCondition));

                if (_bazaDanychModelu)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        DELETE FROM [{0}].[dbo].[_dane]
                        WHERE
                            [_{1}_id] = {2}",
                        _nazwaBazyDanychSQL,
                        atrybutDocelowy.NazwaAtrybutuWymiaru,
                        Conv.ToInt32(idWartosciAtrybutuWymiaru)));
                }

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    DELETE FROM [{0}].[dbo].[{1}]
                    WHERE [id] IN (                        
                        SELECT
                            [{0}].[dbo].[{1}].[id]
                        FROM
                            {2}
                        WHERE
                            {3}
                    )",
                    _nazwaBazyDanychSQL,
                    _prefix + atrybutDocelowy.NazwaAtrybutuWymiaru,
                    joinTables,
                    whereCondition));
            }
        }

        /// <summary>
        /// Adds the two versioning columns _wersja and _wersja_aktualna to _dane in a model
        /// database; WersjonowanieMiar_Usun removes the same pair after emptying _dane.
        /// </summary>
        private void WersjonowanieMiar_Dodaj()
        {
            if(!_bazaDanychModelu) return;

            // _dane is emptied because the versioning columns are added as NOT NULL without a
            // default.
            TruncateData();

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_dane]
                ADD [_wersja] [int] NOT NULL", _nazwaBazyDanychSQL));
                        
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_dane]
                ADD [_wersja_aktualna] [bit] NOT NULL", _nazwaBazyDanychSQL));
        }

        private void WersjonowanieMiar_Usun()
        {
            if(!_bazaDanychModelu) return;

            TruncateData();

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_dane]
                DROP COLUMN [_wersja]", _nazwaBazyDanychSQL));
                        
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [{0}].[dbo].[_dane]
                DROP COLUMN [_wersja_aktualna]", _nazwaBazyDanychSQL));
        }

        /// <summary>
        /// Copies a model attribute into the repository on first import. If bd shows no _ww_ table
        /// for it, the table is created there with the same layout as a model attribute table,
        /// linked to its parent's _ww_ table, and the attribute is registered. A root registers its
        /// dimension and receives that dimension's repository id; a child looks up the id of a
        /// dimension already stored under the same name, so the root import has to have run first,
        /// earlier in this list or before.
        /// </summary>
        private void Importuj_AtrybutWymiaruWspolny(Operacje.Importuj_AtrybutWymiaruWspolny operacja, BazaDanych bd)
        {
            if (!_bazaDanychModelu) return;
            //tylk potomny jest importowany - albo nadrzêdny, albo niezwi¹zany z ¿adnym wymiarem.
            Wymiar wymiar = operacja.AtrybutWymiaru.Wymiar;
            AtrybutWymiaru atrybutWymiaru = operacja.AtrybutWymiaru;

            //ta sekcja pozwala na przystapienie do importowania z relacji wielokrotnych, gdy wystapi³o juz importowanie relacji nadrzêdnej.
            if(bd["_ww_" + operacja.AtrybutWymiaru.NazwaSQL] == null)
            {
                // The table is created in MireMex, which is the current database in this
                // pass, with the same columns as the repository's other _ww_ tables.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
	                CREATE TABLE [{0}].[dbo].[{1}](
		                [id] [int] IDENTITY(1,1) NOT NULL,
		                {2}
	                    [wartosc] [{3}] {4} NOT NULL,
	                    {5}	
	                CONSTRAINT [PK_{1}] PRIMARY KEY CLUSTERED
	                (
		                [id] ASC
	                )WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]
	                ) ON [PRIMARY]",
                    "MireMex",
                    "_ww_" + atrybutWymiaru.NazwaSQL,
                    atrybutWymiaru.AtrybutNadrzedny != null ? "[_" + atrybutWymiaru.AtrybutNadrzedny.NazwaSQL + "_id] [int] NOT NULL," : "",
                    TypWartosci(atrybutWymiaru.TypWartosci),
                    DokladnoscWartosci(atrybutWymiaru.TypWartosci),
                    atrybutWymiaru.CzyJestMiesiacemWWymiarzeCzasu ? "[sort] [int] NOT NULL," : ""));

                // The fourth argument sends the foreign key to the repository; the existence
                // checks inside AddConstraint read the current database's catalog, which is the
                // repository during the second pass.
                if (atrybutWymiaru.AtrybutNadrzedny != null)
                    AddConstraint("_ww_" + atrybutWymiaru.NazwaSQL, @"FK_" + atrybutWymiaru.NazwaSQL + @"_" + atrybutWymiaru.AtrybutNadrzedny.NazwaSQL, "_ww_" + atrybutWymiaru.AtrybutNadrzedny.NazwaSQL, "MireMex");


                //-------------- Importuj wymiar z serwera - wymiar (mo¿e byæ tylko raz eksportowany do serwera) ----------------------------------------------
                int idWymiaruNaSerwerze;
                if(atrybutWymiaru.AtrybutNadrzedny == null)
                {
                    // The root attribute stores its dimension in the repository, and the returned
                    // id is used to register the attribute.
                    idWymiaruNaSerwerze = _serwerDanych.Instance.WymiaryWspolne_ZapiszDaneWymiaruWspolnego(wymiar);
                }
                else
                {
                    // A child reuses the repository id of the dimension stored under the same
                    // name.
                    object o = _serwerDanych.ExecuteScalar(@"SELECT id from [MireMex].dbo.[wspolnyWymiar] where nazwa = '" + EscapeLiteral(wymiar.Nazwa) + @"'");
                    idWymiaruNaSerwerze = Conv.ToInt32(o);
                }

                _serwerDanych.Instance.AtrybutWymiaruWspolnego_ZapiszDane(idWymiaruNaSerwerze, atrybutWymiaru);
            }
        }

        /// <summary>
        /// Copies one value into the repository unless an equal one is already there. One entry:
        /// counts rows with that value and inserts when there are none. More entries: counts
        /// matches on the whole path; if none, rebuilds the join without the target and inserts the
        /// value with the id of the matched parent. Tables are addressed with a literal _ww_ prefix
        /// rather than through _prefix.
        /// </summary>
        private void Importuj_WartoscAtrybutuWymiaruWspolnego(Operacje.Importuj_WartoscAtrybutuWymiaruWspolnego operacja, BazaDanych bd)
        {
            if (!_bazaDanychModelu) return;
            //jeœli nie ma to dodaj. 
            if (operacja.ListaSkladnikowHierarchii.Count == 1)
            {
                object o = _serwerDanych.ExecuteScalar(string.Format(@"
                        SELECT count(*) from [{0}].[dbo].[_ww_{1}] WHERE wartosc = {2}",
                    "MireMex",
                    operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru)));

                if(Conv.ToInt32(o) == 0)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        INSERT INTO [{0}].[dbo].[_ww_{1}]
                            (wartosc{3})
                        SELECT {2}{4}",
                        "MireMex",
                        operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                        FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru),
                        operacja.Sort == int.MinValue ? "" : ",sort",
                        operacja.Sort == int.MinValue ? "" : "," + operacja.Sort));
                }
            }
            else
            {
                SkladnikHierarchii atrybutDocelowy = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 1];
                SkladnikHierarchii atrybutReferenta = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 2];

                SkladnikHierarchii atrybutTymczasowy = null;
                string joinTables = "";
                string whereCondition = "";
                foreach (SkladnikHierarchii sh in operacja.ListaSkladnikowHierarchii)
                {
                    if (joinTables == "")
                        joinTables = string.Format(@"[{0}].[dbo].[_ww_{1}]", "MireMex", sh.NazwaAtrybutuWymiaru);
                    else
                        joinTables += string.Format(@" INNER JOIN [{0}].[dbo].[_ww_{1}] on [{0}].[dbo].[_ww_{1}].[_{2}_id] = [{0}].[dbo].[_ww_{2}].[id]",
                            "MireMex", sh.NazwaAtrybutuWymiaru, atrybutTymczasowy.NazwaAtrybutuWymiaru, atrybutTymczasowy.NazwaAtrybutuWymiaru);

                    if (whereCondition == "")
                        whereCondition = string.Format(@"[{0}].[dbo].[_ww_{1}].[wartosc] = {2}", "MireMex", sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));
                    else
                        whereCondition += string.Format(@" AND [{0}].[dbo].[_ww_{1}].[wartosc] = {2}", "MireMex", sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));

                    atrybutTymczasowy = sh;
                }

                // The existence check uses the full path, so the same value under a different
                // parent counts as new and is inserted.
                object o = _serwerDanych.ExecuteScalar(string.Format(@"
                        SELECT
                            count(*)
                        FROM
                            {0}
                        WHERE
                            {1}",
                    joinTables,
                    whereCondition));

                if (Conv.ToInt32(o) == 0)
                {
                    // The join is rebuilt without the target table, since the new row's parent is
                    // found through the ancestors alone.
                    atrybutTymczasowy = null;
                    joinTables = "";
                    whereCondition = "";
                    foreach (SkladnikHierarchii sh in operacja.ListaSkladnikowHierarchii)
                    {
                        if (sh == atrybutDocelowy)
                            continue;
                        if (joinTables == "")
                            joinTables = string.Format(@"[{0}].[dbo].[_ww_{1}]", "MireMex", sh.NazwaAtrybutuWymiaru);
                        else
                            joinTables += string.Format(@" INNER JOIN [{0}].[dbo].[_ww_{1}] on [{0}].[dbo].[_ww_{1}].[_{2}_id] = [{0}].[dbo].[_ww_{2}].[id]",
                                "MireMex", sh.NazwaAtrybutuWymiaru, atrybutTymczasowy.NazwaAtrybutuWymiaru, atrybutTymczasowy.NazwaAtrybutuWymiaru);

                        if (whereCondition == "")
                            whereCondition = string.Format(@"[{0}].[dbo].[_ww_{1}].[wartosc] = {2}", "MireMex", sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));
                        else
                            whereCondition += string.Format(@" AND [{0}].[dbo].[_ww_{1}].[wartosc] = {2}", "MireMex", sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));

                        atrybutTymczasowy = sh;
                    }

                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        INSERT INTO [{0}].[dbo].[_ww_{1}]
                            (wartosc,[_{2}_id]{6})
                        SELECT
                            {3},[{0}].[dbo].[_ww_{2}].id{7}
                        FROM
                            {4}
                        WHERE
                            {5}",
                        "MireMex",
                        atrybutDocelowy.NazwaAtrybutuWymiaru,
                        atrybutReferenta.NazwaAtrybutuWymiaru,
                        FormatujWartosc(atrybutDocelowy.TypWartosciAtrybutuWymiaru, atrybutDocelowy.WartoscAtrybutuWymiaru),
                        joinTables,
                        whereCondition,
                        operacja.Sort == int.MinValue ? "" : ",sort",
                        operacja.Sort == int.MinValue ? "" : "," + operacja.Sort));
                }
            }
        }
        #endregion

        #region Metody prywatne
        /// <summary>
        /// Deletes all rows of the model's fact table; the handlers call it before adding a NOT
        /// NULL column to _dane or changing the tables its keys point at. In repository mode there
        /// is no _dane, so it returns.
        /// </summary>
        private void TruncateData()
        {
            if (!_bazaDanychModelu)
                return;

            _serwerDanych.ExecuteNonQuery(string.Format(
                @"
                TRUNCATE TABLE [{0}].[dbo].[_dane]", _nazwaBazyDanychSQL));
        }
        /// <summary>
        /// Maps value types to SQL Server types. nvarchar gets its length from DokladnoscWartosci
        /// wherever a column is created. An unknown type is stored as int.
        /// </summary>
        internal override string TypWartosci(TypWartosci typWartosci)
        {
            switch(typWartosci)
            {
                case MireMex.Model.Struktura.TypWartosci.twData:
                    return "date";
                case MireMex.Model.Struktura.TypWartosci.twLiczba:
                    return "int";
                case MireMex.Model.Struktura.TypWartosci.twLiczbaZmiennoprzecinkowa:
                    return "float";
                case MireMex.Model.Struktura.TypWartosci.twMoneta:
                    return "money";
                case MireMex.Model.Struktura.TypWartosci.twTekst:
                    return "nvarchar";
                default:
                    return "int";
            }
        }     
        #endregion

        #region Metody pomocnicze        
        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal, for example a'b
        /// becomes a''b; null stays null, which string.Format writes as an empty string.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Adds a foreign key from tableName._&lt;x&gt;_id to referenceTableName.id, where x is
        /// referenceTableName without its _ww_ prefix or one leading underscore. Example: _model
        /// gives _model_id, and kraj and _ww_kraj give _kraj_id.
        /// </summary>
        private void AddConstraint(string tableName, string indexName, string referenceTableName, string bazaDanych = null)
        {
            // The key is added only when three counts agree: fewer than 40 foreign-key columns
            // already on tableName, exactly one user table named referenceTableName, and no
            // constraint named indexName on tableName. Otherwise the method returns without a
            // change, so calling it twice adds the key once. The three lookups read the catalog of
            // the current database.
            object permit1 = _serwerDanych.ExecuteScalar(string.Format(
                @"
                select COUNT(*) from
                (
                    select 
	                    objPC.name as szColumn,
	                    objP.name as szObject,
	                    objTC.name as szReferencedColumn,
	                    objT.name as szReferencedObject,
	                    objF.name as szRelationship
                    from 
	                    sysobjects objF
		                    inner join sysforeignkeys objFK on objFK.constid = objF.id
		                    inner join sysobjects objP on objP.id = objFK.fkeyid
		                    inner join syscolumns objPC on objPC.id = objP.id and objPC.colid = objFK.fkey		
		                    inner join sysobjects objT on objT.id = objFK.rkeyid
		                    inner join syscolumns objTC on objTC.id = objT.id and objTC.colid = objFK.rkey				
                    where 
	                    objF.xtype = 'F'
                ) x
                where
                    x.szObject = '{0}'",
                tableName));

            object permit2 = _serwerDanych.ExecuteScalar(string.Format(
                @"
                    SELECT COUNT(*) FROM sysobjects WHERE name = '{0}' AND xtype = 'U'", referenceTableName));

            object permit3 = _serwerDanych.ExecuteScalar(string.Format(
                @"
                    select COUNT(*) from
                    (
                        select 
	                        objPC.name as szColumn,
	                        objP.name as szObject,
	                        objTC.name as szReferencedColumn,
	                        objT.name as szReferencedObject,
	                        objF.name as szRelationship
                        from 
	                        sysobjects objF
		                        inner join sysforeignkeys objFK on objFK.constid = objF.id
		                        inner join sysobjects objP on objP.id = objFK.fkeyid
		                        inner join syscolumns objPC on objPC.id = objP.id and objPC.colid = objFK.fkey		
		                        inner join sysobjects objT on objT.id = objFK.rkeyid
		                        inner join syscolumns objTC on objTC.id = objT.id and objTC.colid = objFK.rkey				
                        where 
	                        objF.xtype = 'F'
                    ) x
                    where
                        x.szObject = '{0}' and x.szRelationship = '{1}'", tableName, indexName));

            if (Conv.ToInt32(permit1, false, 40) < 40 && Conv.ToInt32(permit2, false, 0) == 1 && Conv.ToInt32(permit3, false, 0) == 0)
            {
                // WITH CHECK validates the rows already present against the new key, and the
                // second statement enables the constraint for later changes.
                _serwerDanych.ExecuteNonQuery(string.Format(
                    @"
                    ALTER TABLE [{0}].[dbo].[{1}] WITH CHECK ADD CONSTRAINT [{2}] FOREIGN KEY([_{4}_id])
                    REFERENCES [{0}].[dbo].[{3}] ([id])", bazaDanych ?? _nazwaBazyDanychSQL, tableName, indexName, referenceTableName,
                    referenceTableName.StartsWith("_ww_") ? referenceTableName.Substring(4) : referenceTableName.StartsWith("_") ? referenceTableName.Substring(1) : referenceTableName));

                _serwerDanych.ExecuteNonQuery(string.Format(
                    @"
                    ALTER TABLE [{0}].[dbo].[{1}] CHECK CONSTRAINT [{2}]", bazaDanych ?? _nazwaBazyDanychSQL, tableName, indexName));
            }
        }


        /// <summary>
        /// Drops a named foreign key only when exactly one catalog row matches; the ALTER uses a
        /// one-part table name, so it acts in the current database.
        /// </summary>
        private void DropConstraint(string tableName, string indexName)
        {
            object permit = _serwerDanych.ExecuteScalar(string.Format(
                @"
                    select COUNT(*) from
                    (
                        select 
	                        objPC.name as szColumn,
	                        objP.name as szObject,
	                        objTC.name as szReferencedColumn,
	                        objT.name as szReferencedObject,
	                        objF.name as szRelationship
                        from 
	                        sysobjects objF
		                        inner join sysforeignkeys objFK on objFK.constid = objF.id
		                        inner join sysobjects objP on objP.id = objFK.fkeyid
		                        inner join syscolumns objPC on objPC.id = objP.id and objPC.colid = objFK.fkey		
		                        inner join sysobjects objT on objT.id = objFK.rkeyid
		                        inner join syscolumns objTC on objTC.id = objT.id and objTC.colid = objFK.rkey				
                        where 
	                        objF.xtype = 'F'
                    ) x
                    where
                        x.szObject = '{0}' and x.szRelationship = '{1}'", tableName, indexName));

            if (Conv.ToInt32(permit, false, 0) == 1)
            {
                _serwerDanych.ExecuteNonQuery(string.Format(
                    @"
                   ALTER TABLE [{0}] DROP CONSTRAINT [{1}]", tableName, indexName));
            }
        }

        /// <summary>
        /// Drops every foreign key defined on the table, then every foreign key in another table
        /// that references it, so the table can then be dropped, renamed or recreated. Both lookups
        /// and ALTERs use the current database.
        /// </summary>
        private void DropAllConstraintsRelatedToTable(string tableName)
        {
            DataSet ds = _serwerDanych.ExecuteQuery(string.Format(
                   @"
                    select * from
                    (
                        select 
	                        objPC.name as szColumn,
	                        objP.name as szObject,
	                        objTC.name as szReferencedColumn,
	                        objT.name as szReferencedObject,
	                        objF.name as szRelationship
                        from 
	                        sysobjects objF
		                        inner join sysforeignkeys objFK on objFK.constid = objF.id
		                        inner join sysobjects objP on objP.id = objFK.fkeyid
		                        inner join syscolumns objPC on objPC.id = objP.id and objPC.colid = objFK.fkey		
		                        inner join sysobjects objT on objT.id = objFK.rkeyid
		                        inner join syscolumns objTC on objTC.id = objT.id and objTC.colid = objFK.rkey				
                        where 
	                        objF.xtype = 'F'
                    ) x
                    where
                        x.szObject = '{0}'", tableName));

            if (ds != null && ds.Tables.Count == 1)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(
                    @"
                        ALTER TABLE [{0}] DROP CONSTRAINT [{1}]", Conv.ToString(dr["szObject"]), Conv.ToString(dr["szRelationship"])));
                }
            }

            DataSet ds2 = _serwerDanych.ExecuteQuery(string.Format(
                   @"
                    select * from
                    (
                        select 
	                        objPC.name as szColumn,
	                        objP.name as szObject,
	                        objTC.name as szReferencedColumn,
	                        objT.name as szReferencedObject,
	                        objF.name as szRelationship
                        from 
	                        sysobjects objF
		                        inner join sysforeignkeys objFK on objFK.constid = objF.id
		                        inner join sysobjects objP on objP.id = objFK.fkeyid
		                        inner join syscolumns objPC on objPC.id = objP.id and objPC.colid = objFK.fkey		
		                        inner join sysobjects objT on objT.id = objFK.rkeyid
		                        inner join syscolumns objTC on objTC.id = objT.id and objTC.colid = objFK.rkey				
                        where 
	                        objF.xtype = 'F'
                    ) x
                    where
                        x.szReferencedObject = '{0}'", tableName));

            if (ds2 != null && ds2.Tables.Count == 1)
            {
                foreach (DataRow dr in ds2.Tables[0].Rows)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(
                    @"
                        ALTER TABLE [{0}] DROP CONSTRAINT [{1}]", Conv.ToString(dr["szObject"]), Conv.ToString(dr["szRelationship"])));
                }
            }
        }

        /// <summary>
        /// Same two steps narrowed to one column: keys whose column is tableColumn on tableName,
        /// then keys that reference that column of tableName. For a _dane column such as _kraj_id
        /// the first query finds FK_dane_kraj.
        /// </summary>
        private void DropAllConstraintsRelatedToTableColumn(string tableName, string tableColumn)
        {
            DataSet ds = _serwerDanych.ExecuteQuery(string.Format(
                   @"
                    select * from
                    (
                        select 
	                        objPC.name as szColumn,
	                        objP.name as szObject,
	                        objTC.name as szReferencedColumn,
	                        objT.name as szReferencedObject,
	                        objF.name as szRelationship
                        from 
	                        sysobjects objF
		                        inner join sysforeignkeys objFK on objFK.constid = objF.id
		                        inner join sysobjects objP on objP.id = objFK.fkeyid
		                        inner join syscolumns objPC on objPC.id = objP.id and objPC.colid = objFK.fkey		
		                        inner join sysobjects objT on objT.id = objFK.rkeyid
		                        inner join syscolumns objTC on objTC.id = objT.id and objTC.colid = objFK.rkey				
                        where 
	                        objF.xtype = 'F'
                    ) x
                    where
                        x.szColumn = '{0}' and x.szObject = '{1}'", tableColumn, tableName));

            if (ds != null && ds.Tables.Count == 1)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(
                    @"
                        ALTER TABLE [{0}] DROP CONSTRAINT [{1}]", Conv.ToString(dr["szObject"]), Conv.ToString(dr["szRelationship"])));
                }
            }

            DataSet ds2 = _serwerDanych.ExecuteQuery(string.Format(
                   @"
                    select * from
                    (
                        select 
	                        objPC.name as szColumn,
	                        objP.name as szObject,
	                        objTC.name as szReferencedColumn,
	                        objT.name as szReferencedObject,
	                        objF.name as szRelationship
                        from 
	                        sysobjects objF
		                        inner join sysforeignkeys objFK on objFK.constid = objF.id
		                        inner join sysobjects objP on objP.id = objFK.fkeyid
		                        inner join syscolumns objPC on objPC.id = objP.id and objPC.colid = objFK.fkey		
		                        inner join sysobjects objT on objT.id = objFK.rkeyid
		                        inner join syscolumns objTC on objTC.id = objT.id and objTC.colid = objFK.rkey				
                        where 
	                        objF.xtype = 'F'
                    ) x
                    where
                        x.szReferencedColumn = '{0}' and x.szReferencedObject = '{1}'", tableColumn, tableName));

            if (ds2 != null && ds2.Tables.Count == 1)
            {
                foreach (DataRow dr in ds2.Tables[0].Rows)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(
                    @"
                        ALTER TABLE [{0}] DROP CONSTRAINT [{1}]", Conv.ToString(dr["szObject"]), Conv.ToString(dr["szRelationship"])));
                }
            }
        }
        #endregion

        /// <summary>
        /// Pairs a leaf table's SQL name with its row count, used in Indeksy_Utworz to choose and
        /// order the composite index columns.
        /// </summary>
        private class LicznoscWymiaru
        {
            public string NazwaSql { get; set; }
            public int Licznosc { get; set; }
        }
    }    
}
