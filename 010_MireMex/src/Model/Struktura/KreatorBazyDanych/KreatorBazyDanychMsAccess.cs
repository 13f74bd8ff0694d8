using System;
using System.Collections.Generic;
using System.IO;

using Lib;
using ExcelConnector;

using MireMex.Model.Struktura;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;

using System.Windows.Forms;

using MireMex.Model.Serwery;
using MireMex.Model.Struktura.KreatorBazyDanych.Obiekty;
using MireMex.Properties;
using System.Data;

namespace MireMex.Model.Struktura.KreatorBazyDanych
{
    /// <summary>
    /// Overrides TypWartosci from KreatorBazyDanychBase with Access column types, and uses the
    /// base's DokladnoscWartosci and FormatujWartosc to build column definitions and literals.
    /// </summary>
    public class KreatorBazyDanychMsAccess : KreatorBazyDanychBase, IKreatorBazyDanych
    {
        #region Static
        /// <summary>
        /// Tłumacz nazwy klasy
        /// </summary>
        public readonly static IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(KreatorBazyDanychMsAccess));
        #endregion

        #region Skladowe
        /// <summary>
        /// Nazwa bazy danych w MsAccess (albo MireMex albo ww_id)
        /// </summary>
        private readonly string _nazwaBazyDanychSQL;

        /// <summary>
        /// Serwer danych
        /// </summary>
        private readonly SerwerDanychMsAccess _serwerDanych;

        /// <summary>
        /// Czy jest to baza danych modelu
        /// </summary>
        private readonly bool _bazaDanychModelu;

        /// <summary>
        /// Prefix tabeli dla zródła danych - dla SQLServer jest to tabela tymczasowa
        /// </summary>
        private readonly string _prefix;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Only stores its arguments; no connection is opened and the database is not read until an
        /// operation method is called.
        /// </summary>
        public KreatorBazyDanychMsAccess(string nazwaBazyDanychSQL, SerwerDanychMsAccess serwerDanych, bool bazaDanychModelu)
        {
            _nazwaBazyDanychSQL = nazwaBazyDanychSQL;
            _serwerDanych = serwerDanych;
            _bazaDanychModelu = bazaDanychModelu;

            // Model databases use plain table names, and every other database gets "_ww_" tables,
            // which matches the names the import methods create in the shared database.
            _prefix = bazaDanychModelu ? "" : "_ww_";
        }

        /// <summary>
        /// Shorthand for the model-database case, with an empty table prefix and `_dane`
        /// maintenance enabled.
        /// </summary>
        public KreatorBazyDanychMsAccess(string nazwaBazyDanychSQL, SerwerDanychMsAccess serwerDanych)
            : this(nazwaBazyDanychSQL, serwerDanych, true)
        {
        }
        #endregion

        #region IKreatorBazyDanych Members
        /// <summary>
        /// Wykonuje operację na bazie danych
        /// </summary>
        /// <param name="operacje">Lista operacji do wykonania</param>
        public void WykonajOperacje(Model model, List<IOperacja> operacje, PostepOperacji po)
        {
            // An empty list returns before any connection or file work, so nothing is read,
            // created or disconnected.
            if (0 == operacje.Count)
                return;

            // The shared structure is read once, before any change, and the same instance is later
            // handed to the import methods to decide whether a `_ww_` table already exists.
            BazaDanych bdSW;

            try
            {
                // Reading the "MireMex" structure may use the shared connection; the finally block
                // below disconnects whether or not validation throws.
                bdSW = new BazaDanych("MireMex", _serwerDanych);

                foreach (IOperacja operacja in operacje)
                {
                    IOperacja operacjaTemp = operacja;

                    // Only shared-attribute imports are checked here. Any exception thrown leaves
                    // the database file and both databases untouched, because the file rebuild and
                    // both passes come after this loop.
                    if (operacjaTemp is Operacje.Importuj_AtrybutWymiaruWspolny)
                    {
                        Operacje.Importuj_AtrybutWymiaruWspolny op = (Operacje.Importuj_AtrybutWymiaruWspolny)operacjaTemp;

                        // A missing shared table is not an error: the second pass creates it, so
                        // there is nothing to compare against yet.
                        Tabela tabelaSW = bdSW["_ww_" + op.AtrybutWymiaru.NazwaSQL];

                        if (null == tabelaSW)
                            continue;

                        // The existing shared table must have a wartosc column, since the type
                        // comparison below reads that column's TypWartosci.
                        if (null == tabelaSW["wartosc"])
                            throw new Exception(Lang.GetMsg("BLAD_WSPOLNY_ATRYBUT_BRAK_KOLUMNY_WARTOSC", op.AtrybutWymiaru.Nazwa));

                        // A root attribute (no parent) may only match a shared table that
                        // references no other table.
                        if (null == op.AtrybutWymiaru.AtrybutNadrzedny && 0 != tabelaSW.ListaTabelReferencyjnych().Count)
                            throw new Exception(Lang.GetMsg("BLAD_WSPOLNY_ATRYBUT_PODRZEDNY_WZGLEDEM_INNEGO", op.AtrybutWymiaru.Nazwa));

                        // A child attribute's shared table must reference the parent's table. The
                        // parent's NazwaSQL is lowered before the case-sensitive Contains, so the
                        // comparison is against the lower-case form.
                        if (null != op.AtrybutWymiaru.AtrybutNadrzedny && !tabelaSW.ListaTabelReferencyjnych().Contains(op.AtrybutWymiaru.AtrybutNadrzedny.NazwaSQL.ToLower()))
                            throw new Exception(Lang.GetMsg("BLAD_WSPOLNY_ATRYBUT_NIE_JEST_PODRZEDNY", op.AtrybutWymiaru.Nazwa, op.AtrybutWymiaru.AtrybutNadrzedny.Nazwa));

                        // A type mismatch with the existing shared column stops the whole run,
                        // because values of the model type could not be stored in it.
                        if (op.AtrybutWymiaru.TypWartosci != tabelaSW["wartosc"].TypWartosci)
                            throw new Exception(Lang.GetMsg("BLAD_WSPOLNY_ATRYBUT_INNEGO_TYPU", op.AtrybutWymiaru.Nazwa));

                        // The month flag and the sort column must agree both ways: a month
                        // attribute needs an existing sort column, and any other attribute must
                        // not have one.
                        if (op.AtrybutWymiaru.CzyJestMiesiacemWWymiarzeCzasu && null == tabelaSW["sort"])
                            throw new Exception(Lang.GetMsg("BLAD_WSPOLNY_ATRYBUT_NIE_JEST_WYMIAREM_CZASU", op.AtrybutWymiaru.Nazwa));

                        if (!op.AtrybutWymiaru.CzyJestMiesiacemWWymiarzeCzasu && null != tabelaSW["sort"])
                            throw new Exception(Lang.GetMsg("BLAD_WSPOLNY_ATRYBUT_JEST_WYMIAREM_CZASU", op.AtrybutWymiaru.Nazwa));
                    }
                }
            }
            finally
            {
                // Disconnects in both the success and the failure path, so the file operations
                // below can delete and rewrite the model database without an open handle from the
                // validation.
                _serwerDanych.Rozlacz();
            }

            // Utworzenie pustej bazy danych z szablonu
            if (operacje[0] is Operacje.BazaDanych_Utworz)
            {
                try
                {
                    // Only the first operation is tested for BazaDanych_Utworz. The new file is
                    // placed in the directory of the server's Lokalizacja: with Lokalizacja
                    // "C:\d\MireMex.mdb" and name "m1", the file becomes "C:\d\m1.mdb".
                    string katalog = Path.GetDirectoryName(_serwerDanych.Lokalizacja);

                    // The old database and its Access lock file are removed first, so the template
                    // write below starts from a fresh file and no stale lock is left beside it.
                    if (File.Exists(katalog + "\\" + _nazwaBazyDanychSQL + ".mdb"))
                        File.Delete(katalog + "\\" + _nazwaBazyDanychSQL + ".mdb");

                    if (File.Exists(katalog + "\\" + _nazwaBazyDanychSQL + ".ldb"))
                        File.Delete(katalog + "\\" + _nazwaBazyDanychSQL + ".ldb");

                    // Writes the embedded template bytes as the new empty database; any table
                    // structure comes only from the statements below and from the later
                    // operations.
                    File.WriteAllBytes(katalog + "\\" + _nazwaBazyDanychSQL + ".mdb", Resources._blank_);

                    // This Polaczony-or-Polacz pattern reuses an open connection to that database
                    // or opens one. When both fail the code throws, and the finally below still
                    // disconnects.
                    if (_serwerDanych.Polaczony(_nazwaBazyDanychSQL) || _serwerDanych.Polacz(_nazwaBazyDanychSQL))
                    {
                        // Only a model database gets `_dane`, with just an autoincrement id
                        // primary key; attribute and measure operations later add its columns.
                        if (_bazaDanychModelu)
                            _serwerDanych.ExecuteNonQuery(@"
                            CREATE TABLE [_dane] (id AUTOINCREMENT, CONSTRAINT [_dane_PK] PRIMARY KEY(id));");
                    }
                    else
                    {
                        // The message is built from the server object itself, so it shows however
                        // that object formats as text.
                        throw new Exception(Lang.GetMsg("BRAK_POLACZENIA", _serwerDanych));
                    }
                }
                finally
                {
                    // Disconnect errors are swallowed here so that they cannot replace an
                    // exception thrown inside the try block.
                    try
                    {
                        _serwerDanych.Rozlacz();
                    }
                    catch
                    { }
                }
            }

            // Operations are applied in two passes. The first pass runs on the model database, and
            // the second on the shared "MireMex" database for the import operations only.
            // Each operation counts towards progress exactly once, because "continue" skips the
            // progress step for operations owned by the other pass.
            try
            {
                // Operacje na bazie danych modelu
                if (_serwerDanych.Polaczony(_nazwaBazyDanychSQL) || _serwerDanych.Polacz(_nazwaBazyDanychSQL))
                {
                    // Operations run in list order, so the caller must order them: for example a
                    // child attribute is added after its parent, whose table its foreign key
                    // points to.
                    foreach (IOperacja operacja in operacje)
                    {
                        switch (operacja.TAG)
                        {
                            // BazaDanych_Utworz was handled before both passes, and it reaches
                            // continue in both switches, so it never advances the progress value.
                            case "BazaDanych_Utworz":
                                continue;
                            case "AtrybutWymiaru_Dodaj":
                                // Each case casts by TAG. A TAG that does not match the object's
                                // real type throws InvalidCastException, and a TAG missing from
                                // the switch runs no SQL but still counts towards progress.
                                AtrybutWymiaru_Dodaj((Operacje.AtrybutWymiaru_Dodaj)operacja);
                                break;
                            case "AtrybutWymiaru_Edytuj":
                                AtrybutWymiaru_Edytuj((Operacje.AtrybutWymiaru_Edytuj)operacja);
                                break;
                            case "AtrybutWymiaru_Usun":
                                AtrybutWymiaru_Usun((Operacje.AtrybutWymiaru_Usun)operacja);
                                break;
                            case "AtrybutWymiaruWspolnego_Dodaj":
                                AtrybutWymiaruWspolnego_Dodaj((Operacje.AtrybutWymiaruWspolnego_Dodaj)operacja);
                                break;
                            case "AtrybutWymiaruWspolnego_Usun":
                                AtrybutWymiaruWspolnego_Usun((Operacje.AtrybutWymiaruWspolnego_Usun)operacja);
                                break;
                            case "Miara_Dodaj":
                                Miara_Dodaj((Operacje.Miara_Dodaj)operacja);
                                break;
                            case "Miara_Edytuj":
                                Miara_Edytuj((Operacje.Miara_Edytuj)operacja);
                                break;
                            case "Miara_Usun":
                                Miara_Usun((Operacje.Miara_Usun)operacja);
                                break;
                            case "ModelBiznesowy_Dodaj":
                                // Creating and deleting the business model take no data from the
                                // operation; the table and column names they touch are fixed.
                                ModelBiznesowy_Dodaj();
                                break;
                            case "ModelBiznesowy_Element_Dodaj":
                                ModelBiznesowy_Element_Dodaj((Operacje.ModelBiznesowy_Element_Dodaj)operacja);
                                break;
                            case "ModelBiznesowy_Element_Edytuj":
                                ModelBiznesowy_Element_Edytuj((Operacje.ModelBiznesowy_Element_Edytuj)operacja);
                                break;
                            case "ModelBiznesowy_Element_Przenies":
                                ModelBiznesowy_Element_Przenies((Operacje.ModelBiznesowy_Element_Przenies)operacja);
                                break;
                            case "ModelBiznesowy_Element_Usun":
                                ModelBiznesowy_Element_Usun((Operacje.ModelBiznesowy_Element_Usun)operacja);
                                break;
                            case "ModelBiznesowy_Usun":
                                ModelBiznesowy_Usun();
                                break;
                            case "WartoscAtrybutuWymiaru_Dodaj":
                                WartoscAtrybutuWymiaru_Dodaj((Operacje.WartoscAtrybutuWymiaru_Dodaj)operacja);
                                break;
                            case "WartoscAtrybutuWymiaru_Edytuj":
                                WartoscAtrybutuWymiaru_Edytuj((Operacje.WartoscAtrybutuWymiaru_Edytuj)operacja);
                                break;
                            case "WartoscAtrybutuWymiaru_Usun":
                                WartoscAtrybutuWymiaru_Usun((Operacje.WartoscAtrybutuWymiaru_Usun)operacja);
                                break;
                            case "WersjonowanieMiar_Dodaj":
                                WersjonowanieMiar_Dodaj();
                                break;
                            case "WersjonowanieMiar_Usun":
                                WersjonowanieMiar_Usun();
                                break;
                            // Shared-attribute imports need the "MireMex" connection, so this pass
                            // skips them without counting them.
                            case "Importuj_AtrybutWymiaruWspolny":
                                continue;
                            case "Importuj_WartoscAtrybutuWymiaruWspolnego":
                                continue;
                        }

                        // Progress is optional; a null po only skips the counting.
                        if (null != po)
                        {
                            po.Value = po.Value + 1;

                            // The bar is repainted and the message queue pumped only on every
                            // tenth step. For example, Value going from 29 to 30 repaints, while
                            // 30 to 31 does not.
                            if (0 == po.Value % 10)
                            {
                                po.Invalidate(true);
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                    }

                    // The model database is closed before the shared one is opened, because the
                    // single server object holds one connection at a time.
                    _serwerDanych.Rozlacz();
                }

                // Operacje na wspólnych wymiarach
                if (_serwerDanych.Polaczony("MireMex") || _serwerDanych.Polacz("MireMex"))
                {
                    foreach (IOperacja operacja in operacje)
                    {
                        switch (operacja.TAG)
                        {
                            case "BazaDanych_Utworz":
                            case "AtrybutWymiaru_Dodaj":
                            case "AtrybutWymiaru_Edytuj":
                            case "AtrybutWymiaru_Usun":
                            case "AtrybutWymiaruWspolnego_Dodaj":
                            case "AtrybutWymiaruWspolnego_Usun":
                            case "Miara_Dodaj":
                            case "Miara_Edytuj":
                            case "Miara_Usun":
                            case "ModelBiznesowy_Dodaj":
                            case "ModelBiznesowy_Element_Dodaj":
                            case "ModelBiznesowy_Element_Edytuj":
                            case "ModelBiznesowy_Element_Przenies":
                            case "ModelBiznesowy_Element_Usun":
                            case "ModelBiznesowy_Usun":
                            case "WartoscAtrybutuWymiaru_Dodaj":
                            case "WartoscAtrybutuWymiaru_Edytuj":
                            case "WartoscAtrybutuWymiaru_Usun":
                            case "WersjonowanieMiar_Dodaj":
                            case "WersjonowanieMiar_Usun":
                                // Every non-import operation was already applied and counted in
                                // the first pass, so here it is skipped with continue.
                                continue;
                            case "Importuj_AtrybutWymiaruWspolny":
                                // These methods receive the shared structure read before any
                                // change, so they see tables that existed when the run started.
                                Importuj_AtrybutWymiaruWspolny((Operacje.Importuj_AtrybutWymiaruWspolny)operacja, bdSW);
                                break;
                            case "Importuj_WartoscAtrybutuWymiaruWspolnego":
                                Importuj_WartoscAtrybutuWymiaruWspolnego((Operacje.Importuj_WartoscAtrybutuWymiaruWspolnego)operacja, bdSW);
                                break;
                        }

                        if (null != po)
                        {
                            po.Value = po.Value + 1;

                            if (0 == po.Value % 10)
                            {
                                po.Invalidate(true);
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                    }

                    // Disconnects as soon as the second pass ends; the finally below repeats this
                    // for the exception path and ignores any error from it.
                    _serwerDanych.Rozlacz();
                }
            }
            finally
            {
                try
                {
                    // A second disconnect after a normal run goes through the same swallowed try,
                    // so whether Rozlacz accepts a closed connection does not matter here.
                    _serwerDanych.Rozlacz();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Zwraca poprawiona strukture fizyczną, jeśli taki będzie niezbędny
        /// </summary>
        /// <param name="bd">Zwracana struktura fizyczna</param>
        /// <param name="bdSW">Struktura fizyczna ze SW</param>
        public void ZwrocPoprawionaFizycznaStrukture(out BazaDanych bd, out BazaDanych bdSW)
        {
            // Pobuduj stukturę docelową - taką jaką powinna być
            bd = new BazaDanych(_nazwaBazyDanychSQL, _serwerDanych);
            // Both structures are read from the database before any repair. The shared one is used
            // only to tell whether a `_dane` key column still matches some `_ww_` table.
            bdSW = new BazaDanych("MireMex", _serwerDanych);

            // A model database with no tables is returned as read, with no repair and no second
            // read.
            if (0 >= bd.Tabele.Count)
                return;

            // Any exception during the repair is discarded by the empty catch. The remaining steps
            // are then skipped, but the structure is still re-read after the finally.
            try
            {
                // Popraw strukture
                if (bd.SerwerDanych.Polaczony(bd.NazwaSQLBazyModelu) || bd.SerwerDanych.Polacz(bd.NazwaSQLBazyModelu))
                {
                    // `_dane` is the table that every surviving attribute chain has to reach; the
                    // repair steps below are driven by its key columns.
                    Tabela dane = bd["_dane"];

                    if (null != dane)
                    {
                        // Each table referenced from `_dane` corresponds to a `_{name}_id` column.
                        // The reference name "model" is looked up as the table "_model", because
                        // that column is `_model_id` while its table carries a leading underscore.
                        foreach (string podrzedna in dane.ListaTabelReferencyjnych())
                        {
                            string podrzedna2 = podrzedna;
                            if (podrzedna == "model")
                                podrzedna2 = "_model";

                            // A column is dropped only when neither a model table nor a `_ww_`
                            // table of that name exists. For example, reference "region" with no
                            // "region" and no "_ww_region" table drops `_dane._region_id` after
                            // its constraints are removed and all rows of `_dane` are deleted.
                            if (null == bd[podrzedna2] && null == bdSW["_ww_" + podrzedna2])
                            {
                                DropAllConstraintsRelatedToTableColumn("_dane", "_" + podrzedna + "_id");
                                
                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                    DELETE FROM [_dane]
                                    "));
                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                    ALTER TABLE [_dane]
                                    DROP COLUMN [_{0}_id]
                                    ", podrzedna));
                            }
                        }
                    }
                    else
                    {
                        // Without `_dane`, the table is created with only its id. The in-memory
                        // Tabela stands in for it so that the column and reference checks below
                        // see an id-only table.
                        _serwerDanych.ExecuteNonQuery(@"
                                CREATE TABLE [_dane] (id AUTOINCREMENT, CONSTRAINT [_dane_PK] PRIMARY KEY(id));");

                        dane = new Tabela("_dane", new List<Kolumna>(new Kolumna[] {
                                new Kolumna("id", MireMex.Model.Struktura.TypWartosci.twLiczba, false) }));
                    }

                    // `_model` is kept only in its full shape: id, `_model_id`, wartosc, and a
                    // `_model_id` column in `_dane` pointing at it.
                    Tabela modelBiznesowy = bd["_model"];

                    if (null != modelBiznesowy)
                    {
                        if (!modelBiznesowy.PosiadaKolumneONazwie("id") || !modelBiznesowy.PosiadaKolumneONazwie("_model_id") || !modelBiznesowy.PosiadaKolumneONazwie("wartosc")
                            || !dane.PosiadaKolumneONazwie("_model_id"))
                        {
                            // The `_dane` side goes first: its constraints, then its rows, then
                            // its column, so that `_model` is no longer referenced when it is
                            // dropped.
                            if (dane.PosiadaKolumneONazwie("_model_id"))
                            {
                                DropAllConstraintsRelatedToTableColumn("_dane", "_model_id");

                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                        DELETE FROM [_dane]
                                        "));
                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                        ALTER TABLE [_dane]
                                        DROP COLUMN [_model_id]
                                        "));
                            }

                            // Relationships in both directions are removed so that the DROP TABLE
                            // below is not blocked by them.
                            DropAllConstraintsRelatedToTable("_model");

                            _serwerDanych.ExecuteNonQuery(string.Format(@"
                                    DROP TABLE [_model]
                                    "));
                        }
                    }

                    // Collects removal candidates: every table except `_dane`, `_model` and the
                    // six fixed permission tables. Candidates that turn out to be in use are taken
                    // off the list below.
                    List<string> atrybutyGameOver = new List<string>();

                    foreach (Tabela atrybut in bd.Tabele)
                    {
                        // Miga pomiń
                        if (atrybut.Nazwa == "_dane")
                            continue;

                        if (atrybut.Nazwa == "_model")
                            continue;

                        if (atrybut.Nazwa == "_uprawnienia_do_atrybutowWymiarow")
                            continue;

                        if (atrybut.Nazwa == "_uprawnienia_do_miar")
                            continue;

                        if (atrybut.Nazwa == "_uprawnienia_uzytkownik")
                            continue;

                        if (atrybut.Nazwa == "_uprawnienia_miara")
                            continue;

                        if (atrybut.Nazwa == "_uprawnienia_grupa")
                            continue;

                        if (atrybut.Nazwa == "_uprawnienia_atrybutWymiaru")
                            continue;

                        atrybutyGameOver.Add(atrybut.Nazwa);
                    }

                    // Znajdź tabele które tylko na przeszkodzie staja innym

                    foreach (Tabela atrybut in bd.Tabele)
                    {
                        // Starts only at root tables, meaning tables that reference nothing, that
                        // have id and wartosc columns. From each root it walks down through the
                        // single table that ZnajdzTabeleReferujaca returns for the current name,
                        // stopping at `_dane`, at a missing table, or at a table lacking id or
                        // wartosc.
                        if (atrybutyGameOver.Contains(atrybut.Nazwa))
                            if (0 == atrybut.ListaTabelReferencyjnych().Count && null != atrybut["id"] && null != atrybut["wartosc"])
                            {
                                List<string> maFor = new List<string>();

                                Tabela temp = atrybut;

                                while (null != temp && temp.Nazwa != "_dane" && null != temp["id"] && null != temp["wartosc"])
                                {
                                    maFor.Add(temp.Nazwa);
                                    temp = bd.ZnajdzTabeleReferujaca(temp.Nazwa);
                                }

                                // A chain that did not end in `_dane` is unused and is dropped
                                // table by table. For example, "kraj" referenced by "miasto", with
                                // nothing referencing "miasto", drops both tables.
                                if (null == temp || temp.Nazwa != "_dane")
                                {
                                    foreach (string nazwa in maFor)
                                    {
                                        string nazwaTemp = nazwa;
                                        DropAllConstraintsRelatedToTable(nazwaTemp);

                                        _serwerDanych.ExecuteNonQuery(string.Format(@"
                                        DROP TABLE [{0}]
                                        ", nazwaTemp));
                                        // Dropped tables leave the candidate list so that the
                                        // final loop does not try to drop them again.
                                        atrybutyGameOver.Remove(nazwaTemp);
                                    }
                                }
                                else
                                {
                                    // A chain that reaches `_dane`, for example kraj then miasto
                                    // then `_dane`, is in use; all of its tables are kept by
                                    // taking them off the candidate list.
                                    foreach (string nazwa in maFor)
                                    {
                                        string nazwaTemp = nazwa;
                                        atrybutyGameOver.Remove(nazwaTemp);
                                    }
                                }
                            }
                    }

                    // niepotrzebne tabele do kasacji

                    foreach (Tabela atrybut in bd.Tabele)
                    {
                        // What is left are tables not reached from any root chain, such as
                        // non-root tables whose root was skipped or root tables without id or
                        // wartosc columns; each of them is dropped.
                        if (atrybutyGameOver.Contains(atrybut.Nazwa))
                        {
                            if (dane.PosiadaReferencjeNaTabele(atrybut.Nazwa))
                            {
                                DropAllConstraintsRelatedToTableColumn("_dane", "_" + atrybut.Nazwa + "_id");

                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                    DELETE FROM [_dane]
                                    "));
                                _serwerDanych.ExecuteNonQuery(string.Format(@"
                                    ALTER TABLE [_dane]
                                    DROP COLUMN [_{0}_id]
                                    ", atrybut.Nazwa));
                            }

                            DropAllConstraintsRelatedToTable(atrybut.Nazwa);

                            _serwerDanych.ExecuteNonQuery(string.Format(@"
                                    DROP TABLE [{0}]
                                    ", atrybut.Nazwa));
                        }
                    }
                }
            }
            catch
            { }
            finally
            {
                // Disconnects after the repair on both paths, before the structure is read again
                // for the caller.
                bd.SerwerDanych.Rozlacz();
            }

            // Przeczytaj poprawiona strukture
            bd = new BazaDanych(_nazwaBazyDanychSQL, _serwerDanych);
        }
        #endregion

        #region Operacje na atrybutach
        /// <summary>
        /// Dodaje atrybut wymiaru
        /// </summary>
        /// <param name="operacja"></param>
        private void AtrybutWymiaru_Dodaj(Operacje.AtrybutWymiaru_Dodaj operacja)
        {
            // `_dane` is emptied first, so the NOT NULL key column added below is added to an
            // empty table.
            TruncateData();

            // In the model database `_dane` links only to the lowest level. A new child therefore
            // takes over its parent's link: with parent "region" and new "miasto",
            // `_dane._region_id` is dropped and `_dane._miasto_id` is added below.
            if (null != operacja.NazwaNadrzednego && _bazaDanychModelu)
            {
                DropConstraint("_dane", "_dane_" + operacja.NazwaNadrzednego + "_FK");

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [_dane] DROP COLUMN [_{0}_id]", operacja.NazwaNadrzednego));
            }

            // Example for a text attribute "miasto" under parent "region" in the model database:
            // table [miasto] gets id, [_region_id] INT NOT NULL, wartosc with the mapped type and
            // precision, and the key [_miasto_PK]; a [sort] INT column is added only when
            // KolumnaSortowania is set.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                CREATE TABLE [{0}] (
                    [id] AUTOINCREMENT, 
                    {1} 
                    [wartosc] {2} {3} NOT NULL, 
                    {4}
                CONSTRAINT [_{0}_PK] PRIMARY KEY(id))",
                _prefix + operacja.Nazwa,
                operacja.NazwaNadrzednego != null ? "[_" + operacja.NazwaNadrzednego + "_id] INT NOT NULL," : "",
                TypWartosci(operacja.Typ),
                DokladnoscWartosci(operacja.Typ),
                operacja.KolumnaSortowania ? "[sort] INT NOT NULL," : ""));

            // The foreign key column is derived inside AddConstraint from the referenced name with
            // any "_ww_" stripped, so `_ww_miasto._region_id` points at `_ww_region`.
            if (null != operacja.NazwaNadrzednego)
                AddConstraint(
                    _prefix + operacja.Nazwa,
                    "_" + operacja.Nazwa + "_FK",
                    _prefix + operacja.NazwaNadrzednego);

            // `_dane` exists only in the model database; elsewhere the new attribute stays
            // unlinked from data.
            if (_bazaDanychModelu)
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [_dane]
                    ADD [_{0}_id] INT NOT NULL", operacja.Nazwa));

                // The referenced name carries no prefix here, because this branch runs only when
                // the prefix is empty.
                AddConstraint(
                    "_dane",
                    "_dane_" + operacja.Nazwa + "_FK",
                    operacja.Nazwa);
            }
        }

        /// <summary>
        /// Edytuj atrybut wymiaru
        /// </summary>
        /// <param name="operacja"></param>
        private void AtrybutWymiaru_Edytuj(Operacje.AtrybutWymiaru_Edytuj operacja)
        {
            // Data survives a rename but not a type change, because rows are copied only when the
            // value type stays the same.
            if (!(operacja.TypNowy == operacja.TypPoprzedni))
                TruncateData();

            // Every relationship into and out of the old table is removed so the table can be
            // dropped. The needed ones are re-added at the end of this method under the new name.
            DropAllConstraintsRelatedToTable(_prefix + operacja.NazwaPoprzednia);

            // A same-type edit is done as create, copy, drop. INSERT ... SELECT * copies by column
            // position, so the new table must list the same columns in the same order as the old
            // one.
            if (operacja.TypNowy == operacja.TypPoprzedni)
            {
                // Zmienilismy tylko nazwa - przerób tabelę
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    CREATE TABLE [{0}] (
                        [id] AUTOINCREMENT, 
                        {1} 
                        [wartosc] {2} {3} NOT NULL, 
                        {4}
                    CONSTRAINT [_{0}_PK] PRIMARY KEY(id))",
                    _prefix + operacja.NazwaNowa,
                    operacja.NazwaNadrzednego != null ? "[_" + operacja.NazwaNadrzednego + "_id] INT NOT NULL," : "",
                    TypWartosci(operacja.TypNowy),
                    DokladnoscWartosci(operacja.TypNowy),
                    operacja.KolumnaSortowania ? "[sort] INT NOT NULL," : ""));

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    INSERT INTO [{0}] SELECT * FROM [{1}]", _prefix + operacja.NazwaNowa, _prefix + operacja.NazwaPoprzednia));

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    DROP TABLE [{0}]", _prefix + operacja.NazwaPoprzednia));
            }
            else
            {
                // Typ sie zmienil

                // Skasuj wpierw podrzedne
                for (int ii = operacja.NazwyPodrzednych.Count - 1; -1 < ii; ii--)
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        DELETE FROM [{0}]", _prefix + operacja.NazwyPodrzednych[ii]));

                // Child tables were emptied first, from the last name in NazwyPodrzednych back to
                // the first. The old table is then dropped and recreated empty with the new type,
                // so its values are gone and any children have no parent rows to point to.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    DROP TABLE [{0}]", _prefix + operacja.NazwaPoprzednia));

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    CREATE TABLE [{0}] (
                        [id] AUTOINCREMENT, 
                        {1} 
                        [wartosc] {2} {3} NOT NULL, 
                        {4}
                    CONSTRAINT [_{0}_PK] PRIMARY KEY(id))",
                    _prefix + operacja.NazwaNowa,
                    operacja.NazwaNadrzednego != null ? "[_" + operacja.NazwaNadrzednego + "_id] INT NOT NULL," : "",
                    TypWartosci(operacja.TypNowy),
                    DokladnoscWartosci(operacja.TypNowy),
                    operacja.KolumnaSortowania ? "[sort] INT NOT NULL," : ""));
            }

            // Without children this attribute is the level linked from `_dane`. A new name is
            // applied to that key column by adding, copying and then dropping, after which the
            // foreign key is re-added.
            if (0 == operacja.NazwyPodrzednych.Count)
            {
                if (_bazaDanychModelu)
                {
                    if (operacja.NazwaPoprzednia != operacja.NazwaNowa)
                    {
                        _serwerDanych.ExecuteNonQuery(string.Format(@"
                            ALTER TABLE [_dane]
                            ADD COLUMN [_{0}_id] INT NOT NULL", operacja.NazwaNowa));

                        _serwerDanych.ExecuteNonQuery(string.Format(@"
                            UPDATE [_dane] SET [_{0}_id] = [_{1}_id]", operacja.NazwaNowa, operacja.NazwaPoprzednia));

                        _serwerDanych.ExecuteNonQuery(string.Format(@"
                            ALTER TABLE [_dane]
                            DROP COLUMN [_{0}_id]", operacja.NazwaPoprzednia));
                    }

                    AddConstraint(
                        "_dane",
                        "_dane_" + operacja.NazwaNowa + "_FK",
                        operacja.NazwaNowa);
                }
            }
            else
            {
                // itc z podrzednymi

                if (operacja.NazwaPoprzednia != operacja.NazwaNowa)
                {
                    // Only the first name in NazwyPodrzednych is treated as the direct child that
                    // holds a `_{name}_id` column to this attribute; that column is renamed with
                    // the same add, copy, drop sequence.
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        ALTER TABLE [{0}]
                        ADD COLUMN [_{1}_id] INT NOT NULL", _prefix + operacja.NazwyPodrzednych[0], operacja.NazwaNowa));

                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        UPDATE [{0}] SET [_{1}_id] = [_{2}_id]", _prefix + operacja.NazwyPodrzednych[0], operacja.NazwaNowa, operacja.NazwaPoprzednia));

                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        ALTER TABLE [{0}]
                        DROP COLUMN [_{1}_id]", _prefix + operacja.NazwyPodrzednych[0], operacja.NazwaPoprzednia));
                }

                // The foreign key from the direct child, removed earlier by
                // DropAllConstraintsRelatedToTable, is restored against the new table name.
                AddConstraint(
                    _prefix + operacja.NazwyPodrzednych[0],
                    "_" + operacja.NazwyPodrzednych[0] + "_FK",
                    _prefix + operacja.NazwaNowa);
            }

            // The attribute's own link to its parent was removed along with the other
            // relationships and is restored here.
            if (null != operacja.NazwaNadrzednego)
                AddConstraint(
                    _prefix + operacja.NazwaNowa,
                    "_" + operacja.NazwaNowa + "_FK",
                    _prefix + operacja.NazwaNadrzednego);
        }

        /// <summary>
        /// Usuń atrybut wymiaru
        /// </summary>
        /// <param name="operacja"></param>
        private void AtrybutWymiaru_Usun(Operacje.AtrybutWymiaru_Usun operacja)
        {
            // Emptied first because `_dane` loses this key column and may gain the parent's NOT
            // NULL column below.
            TruncateData();

            // The link to the parent is removed before the table is dropped. DropConstraint does
            // nothing when that relationship does not exist.
            if (null != operacja.NazwaNadrzednego)
                DropConstraint(
                    _prefix + operacja.Nazwa,
                    "_" + operacja.Nazwa + "_FK");

            if (_bazaDanychModelu)
            {
                DropConstraint(
                    "_dane",
                    "_dane_" + operacja.Nazwa + "_FK");

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [_dane] DROP COLUMN [_{0}_id]", operacja.Nazwa));
            }

            // Drops only this table; children of the deleted attribute are not touched here.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                DROP TABLE [{0}]", _prefix + operacja.Nazwa));

            // This undoes AtrybutWymiaru_Dodaj: after removing a lowest-level child, its parent
            // becomes the level linked from `_dane` again.
            if (null != operacja.NazwaNadrzednego)
            {
                if (_bazaDanychModelu)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        ALTER TABLE [_dane]
                        ADD [_{0}_id] INT NOT NULL", operacja.NazwaNadrzednego));

                    AddConstraint(
                        "_dane",
                        "_dane_" + operacja.NazwaNadrzednego + "_FK",
                        operacja.NazwaNadrzednego);
                }
            }
        }

        /// <summary>
        /// Dodaj atrybut wymiaru wspólnego
        /// </summary>
        /// <param name="operacja"></param>
        private void AtrybutWymiaruWspolnego_Dodaj(AtrybutWymiaruWspolnego_Dodaj operacja)
        {
            // Shared dimensions are linked only from model databases.
            if (!_bazaDanychModelu)
                return;

            TruncateData();

            // Records the link in the shared database: one wspolnyWymiar_model row pairs this
            // model's id with the dimension of the named shared attribute. The ON condition
            // matches every pair, so the rows are chosen by the WHERE clause alone.
            if (_serwerDanych.Polaczony("MireMex") || _serwerDanych.Polacz("MireMex"))
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    INSERT INTO [wspolnyWymiar_model]
                        (model_id,wspolnyWymiar_id)
                    SELECT
                        m.id,a.wspolnyWymiar_id
                    FROM
                       [wspolnyAtrybutWymiaru] a 
                            inner join [model] m on m.id = a.id or m.id <> a.id
                    WHERE
                            m.nazwaSQL = '{0}'
                        and a.nazwa = '{1}'", Zabezpiecz(_nazwaBazyDanychSQL, "'"), Zabezpiecz(operacja.Nazwa, "'")));

                // Returns to the model database before the ALTER below, because `_dane` lives
                // there; the result of Polacz is not checked.
                _serwerDanych.Rozlacz();
                _serwerDanych.Polacz(_nazwaBazyDanychSQL);
            }

            // Adds only the key column; no foreign key is created, since the shared `_ww_` table
            // is in the other database.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [_dane]
                ADD [_{0}_id] INT NOT NULL", operacja.Nazwa));
        }

        /// <summary>
        /// Usuń atrybut wymiaru wspólnego
        /// </summary>
        /// <param name="operacja"></param>
        private void AtrybutWymiaruWspolnego_Usun(AtrybutWymiaruWspolnego_Usun operacja)
        {
            // Mirrors AtrybutWymiaruWspolnego_Dodaj: the link row is removed from the shared
            // database, and then the key column is removed from `_dane`.
            if (!_bazaDanychModelu)
                return;

            TruncateData();

            if (_serwerDanych.Polaczony("MireMex") || _serwerDanych.Polacz("MireMex"))
            {
                // The inner query finds the link rows for this model and attribute through two
                // joins, which are parenthesized as Access requires when there are several joins;
                // the outer DELETE then removes them by id.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    DELETE FROM [wspolnyWymiar_model]
                    WHERE id in
                    (
                        SELECT
                            wm.id
                        FROM
                            ([wspolnyWymiar_model] wm
                                inner join [wspolnyAtrybutWymiaru] a on wm.wspolnyWymiar_id = a.wspolnyWymiar_id)
                                inner join [model] m on wm.model_id = m.id
                        WHERE
                                m.nazwaSQL = '{0}'
                            and a.nazwa = '{1}'
                    )", Zabezpiecz(_nazwaBazyDanychSQL, "'"), Zabezpiecz(operacja.Nazwa, "'")));

                // The model database must be connected again before `_dane` is altered below.
                _serwerDanych.Rozlacz();
                _serwerDanych.Polacz(_nazwaBazyDanychSQL);
            }

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [_dane]
                DROP COLUMN [_{0}_id]", operacja.Nazwa));
        }

        /// <summary>
        /// Dodaj miare
        /// </summary>
        /// <param name="operacja"></param>
        private void Miara_Dodaj(Miara_Dodaj operacja)
        {
            // Measures exist only as `_dane` columns, so databases without `_dane` have nothing to
            // do.
            if (!_bazaDanychModelu)
                return;

            // Measure columns are nullable and carry no precision, so they can be added to a
            // `_dane` table that already holds rows without emptying it.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [_dane]
                ADD COLUMN [{0}] {1} NULL", operacja.Nazwa, TypWartosci(operacja.Typ)));
        }

        /// <summary>
        /// Edytuj miare
        /// </summary>
        /// <param name="operacja"></param>
        private void Miara_Edytuj(Miara_Edytuj operacja)
        {
            if (!_bazaDanychModelu)
                return;

            // A rename with an unchanged type keeps the values by adding the new column, copying,
            // and dropping the old one. An edit with an unchanged name and type runs no SQL.
            if (operacja.TypNowy == operacja.TypPoprzedni)
            {
                if (operacja.NazwaPoprzednia != operacja.NazwaNowa)
                {
                    // The new column name here is written without square brackets, unlike the
                    // other statements in this method.
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        ALTER TABLE [_dane]
                        ADD COLUMN {0} {1} NULL", operacja.NazwaNowa, TypWartosci(operacja.TypNowy)));

                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        UPDATE [_dane] SET [{0}] = [{1}]", operacja.NazwaNowa, operacja.NazwaPoprzednia));

                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        ALTER TABLE [_dane]
                        DROP COLUMN [{0}]", operacja.NazwaPoprzednia));
                }
            }
            else
            {
                // A type change drops the old column first and adds an empty one, so the measure's
                // values are lost.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [_dane]
                    DROP COLUMN [{0}]", operacja.NazwaPoprzednia));

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [_dane]
                    ADD COLUMN [{0}] {1} NULL", operacja.NazwaNowa, TypWartosci(operacja.TypNowy)));
            }
        }

        /// <summary>
        /// Usuń miarę
        /// </summary>
        /// <param name="operacja"></param>
        private void Miara_Usun(Miara_Usun operacja)
        {
            if (!_bazaDanychModelu)
                return;

            // Removes the measure column with its values; `_dane` rows are otherwise kept.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [_dane]
                DROP COLUMN [{0}]", operacja.Nazwa));
        }

        /// <summary>
        /// Dodaj model biznesowy
        /// </summary>
        private void ModelBiznesowy_Dodaj()
        {
            // The business model table and its `_dane` link exist only in model databases.
            if (!_bazaDanychModelu)
                return;

            TruncateData();

            // `_model` is a self-referencing tree: `_model_id` holds the parent's id and is NULL
            // for top elements, and wartosc (text up to 128) is the element value used as the
            // lookup key by the element methods.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                CREATE TABLE [_model] (id AUTOINCREMENT, [_model_id] INT NULL, wartosc TEXT(128) NOT NULL,
                CONSTRAINT [_model_PK] PRIMARY KEY(id))"));

            // `_dane` was emptied above, so this NOT NULL key column is added to an empty table.
            _serwerDanych.ExecuteNonQuery(string.Format(@"               
	            ALTER TABLE [_dane]
	            ADD [_model_id] INT NOT NULL"));

            // AddConstraint maps the referenced name "_model" to the column `_model_id`, so the
            // key runs from `_dane._model_id` to `_model.id`.
            AddConstraint(
                "_dane",
                "_dane_model_FK",
                "_model");
        }

        /// <summary>
        /// Usun model biznesowy
        /// </summary>
        private void ModelBiznesowy_Usun()
        {
            if (!_bazaDanychModelu)
                return;

            // The order is the reverse of creation: empty the data, remove the key, remove the
            // column, and then drop the table.
            TruncateData();

            DropConstraint(
                "_dane",
                "_dane_model_FK");

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [_dane] DROP COLUMN [_model_id]"));

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                DROP TABLE [_model]"));
        }

        /// <summary>
        /// Dodaje element modelu biznesowego
        /// </summary>
        /// <param name="operacja"></param>
        private void ModelBiznesowy_Element_Dodaj(ModelBiznesowy_Element_Dodaj operacja)
        {
            // Elements are identified by their value text, so each method below selects rows by
            // wartosc and affects every row that has that value.
            if (!_bazaDanychModelu)
                return;

            // The parent id comes from MAX(id) over rows whose value equals the parent. A null
            // parent is compared with an empty string, which normally matches nothing, so MAX
            // yields NULL and the element is inserted as a top element.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                INSERT INTO [_model]
                    ([_model_id],wartosc) 
                SELECT MAX(id),'{0}' FROM [_model] WHERE wartosc = '{1}'", operacja.WartoscElementu.Replace("'", "''"), operacja.WartoscElementuNadrzednego == null ? "" : operacja.WartoscElementuNadrzednego.Replace("'", "''")));

            // Once an element gains a child it is no longer a leaf, so the `_dane` rows attached
            // directly to the parent are deleted.
            if (null != operacja.WartoscElementuNadrzednego)
            {
                // Usun tylko dane dla elementów nadrzędnych - ich dzieci zostaną usunięte na postawie ralacji 
                object result = _serwerDanych.ExecuteScalar(string.Format(@"
                    SELECT id FROM [_model] WHERE wartosc = '{0}'", operacja.WartoscElementuNadrzednego.Replace("'", "''")));

                // The parent id found by value is converted with Conv.ToInt32 and written into the
                // statement as a number.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    DELETE FROM [_dane]
                    WHERE [_model_id] = {0}", Lib.Conv.ToInt32(result)));
            }
        }

        /// <summary>
        /// Edytuj element modelu biznesowego
        /// </summary>
        /// <param name="operacja"></param>
        private void ModelBiznesowy_Element_Edytuj(ModelBiznesowy_Element_Edytuj operacja)
        {
            if (!_bazaDanychModelu)
                return;

            // Every `_model` row holding the old value is renamed. Ids and parent links do not
            // change, so the tree shape and the `_dane` links stay the same.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                UPDATE [_model] SET 
	                wartosc = '{1}'
                WHERE wartosc = '{0}'", operacja.WartoscElementuPoprzednia.Replace("'", "''"), operacja.WartoscElementuNowa.Replace("'", "''")));
        }

        /// <summary>
        /// Przenieś element modelu biznesowego
        /// </summary>
        /// <param name="operacja"></param>
        private void ModelBiznesowy_Element_Przenies(ModelBiznesowy_Element_Przenies operacja)
        {
            if (!_bazaDanychModelu)
                return;

            // Without a new parent the element becomes a top element, and its `_dane` rows are
            // kept.
            if (null == operacja.WartoscElementuNadrzednego)
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    UPDATE [_model] SET 
	                    [_model_id] = NULL
                    WHERE wartosc = '{0}'", operacja.WartoscElementu.Replace("'", "''")));
            }
            else
            {
                // Finds the new parent's id by its value; ExecuteScalar takes the first matching
                // row.
                object result = _serwerDanych.ExecuteScalar(string.Format(@"
                    SELECT id FROM [_model] WHERE wartosc = '{0}'", operacja.WartoscElementuNadrzednego.Replace("'", "''")));

                // The code treats a converted value of int.MinValue as "parent not found" and
                // moves the element to the top level instead.
                if (Lib.Conv.ToInt32(result) == int.MinValue)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        UPDATE [_model] SET 
	                        [_model_id] = NULL
                        WHERE wartosc = '{0}'", operacja.WartoscElementu.Replace("'", "''")));
                }
                else
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        UPDATE [_model] SET 
	                        [_model_id] = {0}
                        WHERE wartosc = '{1}'", Lib.Conv.ToInt32(result), operacja.WartoscElementu.Replace("'", "''")));

                    // After the move the new parent has a child, so the `_dane` rows attached
                    // directly to it are deleted, as in ModelBiznesowy_Element_Dodaj.
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        DELETE FROM [_dane]
                        WHERE [_model_id] = {0}", Lib.Conv.ToInt32(result)));
                }
            }
        }

        /// <summary>
        /// Usuń element modelu biznesowego
        /// </summary>
        /// <param name="operacja"></param>
        private void ModelBiznesowy_Element_Usun(ModelBiznesowy_Element_Usun operacja)
        {
            if (!_bazaDanychModelu)
                return;

            // The data rows go first, so that no `_dane` row still points at the element when its
            // `_model` row is deleted. The subquery is compared with =, so it is meant to find a
            // single id.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                DELETE FROM [_dane]
                WHERE [_model_id] = (SELECT id FROM [_model] WHERE wartosc = '{0}')", operacja.WartoscElementu.Replace("'", "''")));

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                DELETE FROM [_model]
                WHERE wartosc = '{0}'", operacja.WartoscElementu.Replace("'", "''")));
        }

        /// <summary>
        /// Dodaj wartosc atrybutu wymiaru
        /// </summary>
        /// <param name="operacja"></param>
        private void WartoscAtrybutuWymiaru_Dodaj(WartoscAtrybutuWymiaru_Dodaj operacja)
        {
            // A single component is a root value: it is inserted with no parent key and no sort
            // column.
            if (1 == operacja.ListaSkladnikowHierarchii.Count)
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    INSERT INTO [{0}]
                        (wartosc)
                    SELECT {1}", _prefix + operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru)));
            }
            else
            {
                // The last component is the value being added, and the one before it is its direct
                // parent, whose id goes into the new row's key column.
                SkladnikHierarchii koncowy = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 1];
                SkladnikHierarchii nastepny = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 2];
                SkladnikHierarchii poprzedni = null;

                string tableDefine = "";
                string tableJoins = "";

                // Builds the join and filter over the ancestors only. For example, with components
                // kraj, region, miasto, tableDefine becomes "([kraj]) INNER JOIN [region] on
                // [region].[_kraj_id] = [kraj].[id]" and tableJoins requires each joined table's
                // wartosc to equal that component's formatted value.
                foreach (SkladnikHierarchii sh in operacja.ListaSkladnikowHierarchii)
                {
                    if (sh == koncowy)
                        continue;

                    if ("" == tableDefine)
                        tableDefine = string.Format("[{0}]", _prefix + sh.NazwaAtrybutuWymiaru);
                    else
                        tableDefine = "(" + tableDefine + ")" +
                            string.Format(" INNER JOIN [{0}] on [{0}].[_{1}_id] = [{2}].[id]", _prefix + sh.NazwaAtrybutuWymiaru, poprzedni.NazwaAtrybutuWymiaru, _prefix + poprzedni.NazwaAtrybutuWymiaru);


                    if ("" == tableJoins)
                        tableJoins = string.Format("[{0}].[wartosc] = {1}", _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));
                    else
                        tableJoins += string.Format(" AND [{0}].[wartosc] = {1}", _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));

                    poprzedni = sh;
                }

                // Inserts one row per matching ancestor path, taking the parent id from the last
                // joined table. If the path does not exist, nothing is inserted. The sort column
                // is written only when Sort is not int.MinValue.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    INSERT INTO [{0}]
                        (wartosc,[_{1}_id]{5})
                    SELECT
                        {2},[{7}{1}].id{6}
                    FROM
                        {3}
                    WHERE
                        {4}", _prefix + koncowy.NazwaAtrybutuWymiaru, nastepny.NazwaAtrybutuWymiaru,
                    FormatujWartosc(koncowy.TypWartosciAtrybutuWymiaru, koncowy.WartoscAtrybutuWymiaru),
                    tableDefine, tableJoins,
                    operacja.Sort != int.MinValue ? ",sort" : "",
                    operacja.Sort != int.MinValue ? "," + operacja.Sort.ToString() : "",
                    _prefix));
            }
        }

        /// <summary>
        /// Edytuj wartosc atrybutu wymiaru
        /// </summary>
        /// <param name="operacja"></param>
        private void WartoscAtrybutuWymiaru_Edytuj(WartoscAtrybutuWymiaru_Edytuj operacja)
        {
            // A root value is renamed wherever the old value occurs in its table, and children
            // keep their links because the id is unchanged.
            if (1 == operacja.ListaSkladnikowHierarchii.Count)
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    UPDATE [{0}] SET
                        wartosc = {2}
                    WHERE
                        wartosc = {1}", _prefix + operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru),
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.NowaWartosc)));
            }
            else
            {
                // Unlike the insert, the join here includes the edited level itself, matched on
                // its old value, so only the value under the given ancestors is updated.
                SkladnikHierarchii koncowy = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 1];
                SkladnikHierarchii poprzedni = null;

                string tableDefine = "";
                string tableJoins = "";

                foreach (SkladnikHierarchii sh in operacja.ListaSkladnikowHierarchii)
                {
                    if ("" == tableDefine)
                        tableDefine = string.Format("[{0}]", _prefix + sh.NazwaAtrybutuWymiaru);
                    else
                        tableDefine = "(" + tableDefine + ")" + string.Format(" INNER JOIN [{0}] on [{0}].[_{1}_id] = [{2}].[id]", _prefix + sh.NazwaAtrybutuWymiaru, poprzedni.NazwaAtrybutuWymiaru, _prefix + poprzedni.NazwaAtrybutuWymiaru);


                    if ("" == tableJoins)
                        tableJoins = string.Format("[{0}].[wartosc] = {1}", _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));
                    else
                        tableJoins += string.Format(" AND [{0}].[wartosc] = {1}", _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));

                    poprzedni = sh;
                }

                // The update is applied through an id list from the joined query, since the set of
                // rows to change is found through the joins.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    UPDATE [{0}] SET
                        wartosc = {3}
                    WHERE [id] IN (                        
                        SELECT
                            [{0}].[id]
                        FROM
                            {1}
                        WHERE
                            {2}
                    )", _prefix + koncowy.NazwaAtrybutuWymiaru, tableDefine, tableJoins, FormatujWartosc(koncowy.TypWartosciAtrybutuWymiaru, operacja.NowaWartosc)));
            }
        }

        /// <summary>
        /// Usun wartosc atrybutu wymiaru
        /// </summary>
        /// <param name="operacja"></param>
        private void WartoscAtrybutuWymiaru_Usun(WartoscAtrybutuWymiaru_Usun operacja)
        {
            // The value's id is read before deleting, because `_dane` references values by id and
            // not by text.
            object idWartosciAtrybutuWymiaru;

            if (1 == operacja.ListaSkladnikowHierarchii.Count)
            {
                idWartosciAtrybutuWymiaru = _serwerDanych.ExecuteScalar(string.Format(@"
                        SELECT id FROM [{0}]
                        WHERE
                            wartosc = {1}", _prefix + operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                        FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru)));

                // In the model database the data rows using this value are deleted first. The key
                // column name carries no table prefix.
                if (_bazaDanychModelu)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        DELETE FROM [_dane]
                        WHERE
                            [_{0}_id] = {1}", operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru, Lib.Conv.ToInt32(idWartosciAtrybutuWymiaru)));
                }

                // Removes the root value by its text; child rows that reference it are not deleted
                // here.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    DELETE FROM [{0}]
                    WHERE
                        wartosc = {1}", _prefix + operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru)));
            }
            else
            {
                SkladnikHierarchii koncowy = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 1];
                SkladnikHierarchii poprzedni = null;

                string tableDefine = "";
                string tableJoins = "";

                foreach (SkladnikHierarchii sh in operacja.ListaSkladnikowHierarchii)
                {
                    if ("" == tableDefine)
                        tableDefine = string.Format("[{0}]", _prefix + sh.NazwaAtrybutuWymiaru);
                    else
                        tableDefine = "(" + tableDefine + ")" + string.Format(" INNER JOIN [{0}] on [{0}].[_{1}_id] = [{2}].[id]", _prefix + sh.NazwaAtrybutuWymiaru, poprzedni.NazwaAtrybutuWymiaru, _prefix + poprzedni.NazwaAtrybutuWymiaru);


                    if ("" == tableJoins)
                        tableJoins = string.Format("[{0}].[wartosc] = {1}", _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));
                    else
                        tableJoins += string.Format(" AND [{0}].[wartosc] = {1}", _prefix + sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));

                    poprzedni = sh;
                }

                // Takes the id of the first row that matches the whole ancestor path, with the
                // deleted value included in the filter.
                idWartosciAtrybutuWymiaru = _serwerDanych.ExecuteScalar(string.Format(@"
                        SELECT
                            [{0}].[id]
                        FROM
                            {1}
                        WHERE
                            {2}", _prefix + koncowy.NazwaAtrybutuWymiaru, tableDefine, tableJoins));

                if (_bazaDanychModelu)
                {
                    // Data rows are deleted only for that single id, while the statement below
                    // removes every row matching the path.
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        DELETE FROM [_dane]
                        WHERE
                            [_{0}_id] = {1}", koncowy.NazwaAtrybutuWymiaru, Lib.Conv.ToInt32(idWartosciAtrybutuWymiaru)));
                }

                // Deletes by id through the same joined query, because the rows to remove are
                // found through the ancestor chain.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    DELETE FROM [{0}]
                    WHERE [id] IN (                        
                        SELECT
                            [{0}].[id]
                        FROM
                            {1}
                        WHERE
                            {2}
                    )", _prefix + koncowy.NazwaAtrybutuWymiaru, tableDefine, tableJoins));
            }
        }

        /// <summary>
        /// Dodaj wersjonowanie miar
        /// </summary>
        private void WersjonowanieMiar_Dodaj()
        {
            // Adds the two version columns without emptying `_dane`, even though both are NOT
            // NULL.
            if (!_bazaDanychModelu)
                return;

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [_dane] ADD COLUMN [_wersja] INT NOT NULL"));

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [_dane] ADD COLUMN [_wersja_aktualna] BIT NOT NULL"));
        }

        /// <summary>
        /// Removes versioning from a model database; `_dane` is emptied first, so all stored data
        /// goes with the version columns.
        /// </summary>
        private void WersjonowanieMiar_Usun()
        {
            if (!_bazaDanychModelu)
                return;

            TruncateData();

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [_dane] DROP COLUMN [_wersja]"));

            _serwerDanych.ExecuteNonQuery(string.Format(@"
                ALTER TABLE [_dane] DROP COLUMN [_wersja_aktualna]"));
        }

        /// <summary>
        /// Runs during the second pass on the "MireMex" connection. bd is the shared structure read
        /// before this call began, so tables created earlier in the same run are not in it.
        /// </summary>
        private void Importuj_AtrybutWymiaruWspolny(Operacje.Importuj_AtrybutWymiaruWspolny operacja, BazaDanych bd)
        {
            if (!_bazaDanychModelu)
                return;

            MireMex.Model.Wymiar wymiar = operacja.AtrybutWymiaru.Wymiar;
            MireMex.Model.AtrybutWymiaru atrybut = operacja.AtrybutWymiaru;

            // An existing shared table is left alone; its shape was already checked in
            // WykonajOperacje. A new table is built from the model attribute's own properties.
            if (null == bd["_ww_" + operacja.AtrybutWymiaru.NazwaSQL])
            {
                // The key name here is "_{NazwaSQL}_PK" without the prefix, while the table itself
                // is named "_ww_{NazwaSQL}".
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    CREATE TABLE [_ww_{0}] (
                        [id] AUTOINCREMENT, 
                        {1} 
                        [wartosc] {2} {3} NOT NULL, 
                        {4}
                    CONSTRAINT [_{0}_PK] PRIMARY KEY(id))",
                    atrybut.NazwaSQL,
                    atrybut.AtrybutNadrzedny != null ? "[_" + atrybut.AtrybutNadrzedny.NazwaSQL + "_id] INT NOT NULL," : "", 
                    TypWartosci(atrybut.TypWartosci),
                    DokladnoscWartosci(atrybut.TypWartosci),
                    atrybut.CzyJestMiesiacemWWymiarzeCzasu ? "[sort] INT NOT NULL," : ""));


                // AddConstraint adds the key only when the parent's `_ww_` table already exists,
                // so a parent has to be imported before its children for the link to be made.
                if (atrybut.AtrybutNadrzedny != null)
                    AddConstraint(
                        "_ww_" + atrybut.NazwaSQL,
                        "_" + atrybut.NazwaSQL + "_FK",
                        "_ww_" + atrybut.AtrybutNadrzedny.NazwaSQL);

                // int.MinValue marks an id as not found; for the parent attribute it becomes SQL
                // null in the insert below.
                int idWspolny = int.MinValue, idAtrybutWspolny = int.MinValue;

                // A root attribute registers a new shared dimension row, including the serialized
                // dimension, and takes its id as the highest id in wspolnyWymiar.
                if (atrybut.AtrybutNadrzedny == null)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"insert into wspolnyWymiar (nazwa,opisUzytkownika,wymiarCzasu,rodzajWymiaruCzasu,wymiarCzasuOd,wymiarCzasuDo,dane) select ""{0}"",""{1}"",{2},{3},""{4}"",""{5}"",""{6}""",
                        wymiar.Nazwa.Replace("\"", "\"\""), wymiar.OpisUzytkownika.Replace("\"", "\"\""), wymiar.WymiarCzasu ? "TRUE" : "FALSE", (int)wymiar.RodzajWymiaruCzasu, wymiar.WymiarCzasuOd, wymiar.WymiarCzasuDo, wymiar.Serialize().Replace("\"", "\"\"")));

                    object temp = _serwerDanych.ExecuteScalar("SELECT MAX(id) from [wspolnyWymiar]");

                    idWspolny = Lib.Conv.ToInt32(temp);
                }
                else
                {
                    // A child attribute reuses the dimension row found by name, and finds its
                    // parent's shared attribute row by the parent's NazwaSQL; both lookups rely on
                    // those names being already registered.
                    object temp = _serwerDanych.ExecuteScalar("SELECT id from [wspolnyWymiar] where nazwa = \"" + Zabezpiecz(wymiar.Nazwa, "\"") + "\"");

                    idWspolny = Lib.Conv.ToInt32(temp);


                    temp = _serwerDanych.ExecuteScalar("SELECT id from [wspolnyAtrybutWymiaru] where nazwa = \"" + Zabezpiecz(atrybut.AtrybutNadrzedny.NazwaSQL, "\"") + "\"");

                    idAtrybutWspolny = Lib.Conv.ToInt32(temp);
                }

                // Registers the shared attribute. Precision is 128 for text and 0 otherwise, and
                // the list-restriction column is written only when that option is set. For
                // example, a text root attribute gets the new dimension id, null as parent, and
                // 128.
                _serwerDanych.ExecuteNonQuery(string.Format(@"insert into wspolnyAtrybutWymiaru (wspolnyWymiar_id,wspolnyAtrybutWymiaru_id,nazwa,typWartosci,dokladnoscWartosci,opisUzytkownika,widocznyJakoWiecejPolWKostce{7}) select {0},{1},""{2}"",""{3}"",{4},""{5}""{6}{8}",
                    idWspolny,
                    idAtrybutWspolny == int.MinValue ? "null" : idAtrybutWspolny.ToString(),
                    Zabezpiecz(atrybut.NazwaSQL, "\""),
                    atrybut.TypWartosci,
                    atrybut.TypWartosci == MireMex.Model.Struktura.TypWartosci.twTekst ? 128 : 0,
                    atrybut.Nazwa.Replace("\"", "\"\""),
                    atrybut.WidocznyJakoWiecejPolWKostce ? ",TRUE" : ",FALSE",
                    atrybut.OgraniczWartosciDoZdefiniowanejListy ? ",ograniczWartosciDoZdefiniowanejListy" : "",
                    atrybut.OgraniczWartosciDoZdefiniowanejListy ? ",TRUE" : ""));
            }
        }

        private void Importuj_WartoscAtrybutuWymiaruWspolnego(Operacje.Importuj_WartoscAtrybutuWymiaruWspolnego operacja, BazaDanych bd)
        {
            // Values are copied into the shared tables only from model databases.
            if (!_bazaDanychModelu)
                return;

            // A root value is inserted only when the same value is not already in the shared
            // table, so repeated imports do not duplicate it.
            if (1 == operacja.ListaSkladnikowHierarchii.Count)
            {
                object temp = _serwerDanych.ExecuteScalar(string.Format(@"
                        SELECT count(*) from [_ww_{0}] WHERE wartosc = {1}", operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru)));

                if (Lib.Conv.ToInt32(temp) != 0)
                    return;

                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    INSERT INTO [_ww_{0}]
                        (wartosc{2})
                    SELECT {1}{3}", operacja.ListaSkladnikowHierarchii[0].NazwaAtrybutuWymiaru,
                    FormatujWartosc(operacja.ListaSkladnikowHierarchii[0].TypWartosciAtrybutuWymiaru, operacja.ListaSkladnikowHierarchii[0].WartoscAtrybutuWymiaru),
                    operacja.Sort != int.MinValue ? ",sort" : "",
                    operacja.Sort != int.MinValue ? "," + operacja.Sort : ""));
            }
            else
            {
                // The last component is the value to import, and the one before it is its direct
                // parent in the shared tables.
                SkladnikHierarchii koncowy = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 1];
                SkladnikHierarchii nastepny = operacja.ListaSkladnikowHierarchii[operacja.ListaSkladnikowHierarchii.Count - 2];
                SkladnikHierarchii poprzedni = null;

                string tableDefine = "";
                string tableJoins = "";

                // This first join includes the imported value itself, so the count below checks
                // whether the whole path already exists under the `_ww_` tables.
                foreach (SkladnikHierarchii sh in operacja.ListaSkladnikowHierarchii)
                {
                    if ("" == tableDefine)
                        tableDefine = string.Format("[_ww_{0}]", sh.NazwaAtrybutuWymiaru);
                    else
                        tableDefine = "(" + tableDefine + ")" +
                            string.Format(" INNER JOIN [_ww_{0}] on [_ww_{0}].[_{1}_id] = [_ww_{1}].[id]", sh.NazwaAtrybutuWymiaru, poprzedni.NazwaAtrybutuWymiaru);


                    if ("" == tableJoins)
                        tableJoins = string.Format("[_ww_{0}].[wartosc] = {1}", sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));
                    else
                        tableJoins += string.Format(" AND [_ww_{0}].[wartosc] = {1}", sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));

                    poprzedni = sh;
                }

                object temp = _serwerDanych.ExecuteScalar(string.Format(@"
                        SELECT
                            count(*)
                        FROM
                            {0}
                        WHERE
                            {1}", tableDefine, tableJoins));

                // A count other than zero means this value already exists under these ancestors,
                // and the method returns without inserting.
                if (Conv.ToInt32(temp) != 0)
                    return;

                // The join is rebuilt over the ancestors only, so that the insert below can read
                // the parent's id even though the new value does not exist yet.
                poprzedni = null;

                tableDefine = "";
                tableJoins = "";

                foreach (SkladnikHierarchii sh in operacja.ListaSkladnikowHierarchii)
                {
                    if (sh == koncowy)
                        continue;

                    if ("" == tableDefine)
                        tableDefine = string.Format("[_ww_{0}]", sh.NazwaAtrybutuWymiaru);
                    else
                        tableDefine = "(" + tableDefine + ")" +
                            string.Format(" INNER JOIN [_ww_{0}] on [_ww_{0}].[_{1}_id] = [_ww_{1}].[id]",
                            sh.NazwaAtrybutuWymiaru, poprzedni.NazwaAtrybutuWymiaru);

                    if ("" == tableJoins)
                        tableJoins = string.Format("[_ww_{0}].[wartosc] = {1}", sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));
                    else
                        tableJoins += string.Format(" AND [_ww_{0}].[wartosc] = {1}", sh.NazwaAtrybutuWymiaru, FormatujWartosc(sh.TypWartosciAtrybutuWymiaru, sh.WartoscAtrybutuWymiaru));

                    poprzedni = sh;
                }

                // The shared child insert writes [sort] only when Sort is set.
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                        INSERT INTO [_ww_{0}]
                            (wartosc,[_{1}_id]{5})
                        SELECT
                            {2},[_ww_{1}].id{6}
                        FROM
                            {3}
                        WHERE
                            {4}", koncowy.NazwaAtrybutuWymiaru, nastepny.NazwaAtrybutuWymiaru,
                        FormatujWartosc(koncowy.TypWartosciAtrybutuWymiaru, koncowy.WartoscAtrybutuWymiaru),
                        tableDefine, tableJoins,
                        operacja.Sort != int.MinValue ? ",sort" : "",
                        operacja.Sort != int.MinValue ? "," + operacja.Sort : ""));
            }
        }
        #endregion

        #region Przerob dane
        /// <summary>
        /// Usuwa wszystkie dane
        /// </summary>
        private void TruncateData()
        {
            // Only model databases have `_dane`; elsewhere emptying is skipped.
            if (!_bazaDanychModelu)
                return;

            // Removes every data row; callers use it before structural changes that add NOT NULL
            // key columns or drop the tables those keys point to.
            _serwerDanych.ExecuteNonQuery(string.Format(@"
                DELETE * FROM [_dane]"));
        }
        #endregion

        #region Wspólne

        /// <summary>
        /// Zwraca typ danych dla natywnego SQL
        /// </summary>
        /// <param name="typWartosci"></param>
        /// <returns></returns>
        internal override string TypWartosci(TypWartosci typWartosci)
        {
            // Maps each value type to an Access column type; DokladnoscWartosci supplies any
            // precision suffix separately.
            switch (typWartosci)
            {
                case MireMex.Model.Struktura.TypWartosci.twData:
                    return "date";
                case MireMex.Model.Struktura.TypWartosci.twLiczba:
                    return "int";
                case MireMex.Model.Struktura.TypWartosci.twLiczbaZmiennoprzecinkowa:
                    return "double";
                case MireMex.Model.Struktura.TypWartosci.twMoneta:
                    return "money";
                case MireMex.Model.Struktura.TypWartosci.twTekst:
                    return "text";
            }

            // Any other value type falls back to int.
            return "int";
        }

        /// <summary>
        /// Podwaja znak cudzysłowu w wartości wstawianej do literału SQL
        /// </summary>
        /// <param name="wartosc"></param>
        /// <param name="cudzyslow"></param>
        /// <returns></returns>
        private static string Zabezpiecz(string wartosc, string cudzyslow)
        {
            // Doubles the given quote character so a value can sit inside a literal of that quote,
            // for example O'Neil with "'" becomes O''Neil; null gives an empty string.
            return null == wartosc ? "" : wartosc.Replace(cudzyslow, cudzyslow + cudzyslow);
        }
        #endregion

        #region Heplery

        /// <summary>
        /// Dodaje klucz obcy
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="indexName"></param>
        /// <param name="referenceTableName"></param>
        private void AddConstraint(string tableName, string indexName, string referenceTableName)
        {
            // Three counts are read first: the relationships starting from the table, whether the
            // referenced table exists in MSysObjects, and whether a relationship with this name
            // already exists.
            object result = _serwerDanych.ExecuteScalar(string.Format(@"
                    SELECT COUNT(*) FROM MSysRelationships WHERE szObject = '{0}' AND ccolumn = 1", Zabezpiecz(tableName, "'")));

            object result2 = _serwerDanych.ExecuteScalar(string.Format(@"
                    SELECT COUNT(*) FROM MSysObjects WHERE name = '{0}' AND type = 1", Zabezpiecz(referenceTableName, "'")));

            object result3 = _serwerDanych.ExecuteScalar(string.Format(@"
                    SELECT COUNT(*) FROM MSysRelationships WHERE szObject = '{0}' AND ccolumn = 1 AND szRelationship = '{1}'", Zabezpiecz(tableName, "'"), Zabezpiecz(indexName, "'")));


            // The key is added only when the first count is below 40, the referenced table is
            // found exactly once, and no relationship of this name exists, which makes repeated
            // calls harmless. The column comes from the referenced name: "_model" gives
            // `_model_id`, "_ww_region" gives `_region_id`, and "region" gives `_region_id`.
            if (Lib.Conv.ToInt32(result, false, 40) < 40 && Lib.Conv.ToInt32(result2, false, 0) == 1 && Lib.Conv.ToInt32(result3, false, 0) == 0)
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [{0}] ADD CONSTRAINT [{1}] FOREIGN KEY ([_{2}_id]) 
                    REFERENCES [{3}](id)", tableName, indexName, referenceTableName == "_model" ? "model" : referenceTableName.StartsWith("_ww_") ? referenceTableName.Substring(4) : referenceTableName, referenceTableName));
        }

        /// <summary>
        /// Usuwa klucz obcy
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="indexName"></param>
        private void DropConstraint(string tableName, string indexName)
        {
            // Looks up the relationship by table and name, so a key that was never created or was
            // already removed is skipped quietly.
            object result = _serwerDanych.ExecuteScalar(string.Format(@"
                    SELECT COUNT(*) FROM MSysRelationships WHERE szObject = '{0}' AND ccolumn = 1 AND szRelationship = '{1}'", Zabezpiecz(tableName, "'"), Zabezpiecz(indexName, "'")));

            // The key is dropped only when exactly one such relationship exists.
            if (Lib.Conv.ToInt32(result,false, 0) == 1)
            {
                _serwerDanych.ExecuteNonQuery(string.Format(@"
                    ALTER TABLE [{0}] DROP CONSTRAINT [{1}]", tableName, indexName));
            }
        }

        /// <summary>
        /// Usuń wszystkie klucze obce związane z daną tabelą
        /// </summary>
        /// <param name="tableName"></param>
        private void DropAllConstraintsRelatedToTable(string tableName)
        {
            // First removes the relationships that start from the table, meaning its own foreign
            // keys.
            DataSet result = _serwerDanych.ExecuteQuery(string.Format(@"
                    SELECT * FROM MSysRelationships WHERE szObject = '{0}' AND ccolumn = 1", Zabezpiecz(tableName, "'")));

            // A null result, or a result without exactly one table, skips this step instead of
            // failing.
            if (null != result && 1 == result.Tables.Count)
            {
                foreach (DataRow dr in result.Tables[0].Rows)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        ALTER TABLE [{0}] DROP CONSTRAINT [{1}]", Lib.Conv.ToString(dr["szObject"]), Lib.Conv.ToString(dr["szRelationship"])));
                }
            }

            // Then removes the relationships from other tables that point at this table, so the
            // table can be dropped or recreated.
            DataSet result2 = _serwerDanych.ExecuteQuery(string.Format(@"
                    SELECT * FROM MSysRelationships WHERE szReferencedObject = '{0}' AND ccolumn = 1", Zabezpiecz(tableName, "'")));

            if (null != result2 && 1 == result2.Tables.Count)
            {
                foreach (DataRow dr in result2.Tables[0].Rows)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        ALTER TABLE [{0}] DROP CONSTRAINT [{1}]", Lib.Conv.ToString(dr["szObject"]), Lib.Conv.ToString(dr["szRelationship"])));
                }
            }
        }

        /// <summary>
        /// Usuń wszystkie klucze obce związane z kolumną danej tabli
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="tableColumn"></param>
        private void DropAllConstraintsRelatedToTableColumn(string tableName, string tableColumn)
        {
            // Same as DropAllConstraintsRelatedToTable, but limited to keys defined on the given
            // column of the table.
            DataSet result = _serwerDanych.ExecuteQuery(string.Format(@"
                    SELECT * FROM MSysRelationships WHERE szColumn = '{0}' AND szObject = '{1}' AND ccolumn = 1", Zabezpiecz(tableColumn, "'"), Zabezpiecz(tableName, "'")));

            if (null != result && 1 == result.Tables.Count)
            {
                foreach (DataRow dr in result.Tables[0].Rows)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        ALTER TABLE [{0}] DROP CONSTRAINT [{1}]", Lib.Conv.ToString(dr["szObject"]), Lib.Conv.ToString(dr["szRelationship"])));
                }
            }

            // Then removes keys in other tables that reference this column. Dropping `_dane` key
            // columns relies on both directions being cleared.
            DataSet result2 = _serwerDanych.ExecuteQuery(string.Format(@"
                    SELECT * FROM MSysRelationships WHERE szReferencedColumn = '{0}' AND szReferencedObject = '{1}' AND ccolumn = 1", Zabezpiecz(tableColumn, "'"), Zabezpiecz(tableName, "'")));

            if (null != result2 && 1 == result2.Tables.Count)
            {
                foreach (DataRow dr in result2.Tables[0].Rows)
                {
                    _serwerDanych.ExecuteNonQuery(string.Format(@"
                        ALTER TABLE [{0}] DROP CONSTRAINT [{1}]", Lib.Conv.ToString(dr["szObject"]), Lib.Conv.ToString(dr["szRelationship"])));
                }
            }
        }
        #endregion
    }
}
