/*
 * Manages models through storage servers and rebuilds a loaded model's structure from database
 * descriptions. The one shared instance is reached through Instance. Model list, load, save,
 * delete and name checks talk to the server passed in, log any exception, and return null, false
 * or an empty list on failure. Per-row data, identifier and version calls go straight to
 * model.SerwerDanych.Instance. PoprawStruktureModelu compares the model with a description of its
 * own database and a description of the shared-dimension database, then adds or removes measures
 * and rebuilds its dimension chains to match.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using MireMex.Model.Struktura;
using MireMex.Model.Serwery;

namespace MireMex.Model
{
    /// <summary>
    /// Model list and storage operations connect to the "MireMex" database and disconnect in
    /// finally. The per-model data calls use model.SerwerDanych without connecting here.
    /// </summary>
    public class MenadzerModelu : MireMex.Managers.MultilangClass
    {
        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static MenadzerModelu _instance;
        public static MenadzerModelu Instance
        {
            get
            {
                return _instance != null ? _instance : (_instance = new MenadzerModelu());
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to get an object of this class.
        /// </summary>
        private MenadzerModelu()
        {
        }

        /// <summary>
        /// Expects exactly one row for modelId and builds the model from its columns. Connection
        /// failure, a missing row or an exception all give null, and the finally block disconnects
        /// even after the early returns.
        /// </summary>
        public Model PobierzModel(ISerwerDanych serwer, int modelId)
        {
            try
            {
                if (serwer.Polacz("MireMex"))
                {
                    DataTable dt = serwer.Instance.PobierzModel(modelId);
                    // Zero rows and more than one row are both treated as "not found".
                    if (dt == null || dt.Rows.Count != 1)
                        return null;

                    DataRow drv = dt.Rows[0];

                    Model model = Model.Deserialize(Lib.Conv.ToInt32(drv["id"]),
                        Lib.Conv.ToInt32(drv["model_id"]),
                        Lib.Conv.ToString(drv["nazwa"]),
                        Lib.Conv.ToString(drv["opisUzytkownika"]),
                        Lib.Conv.ToBoolean(drv["opublikowany"]),
                        Lib.Conv.ToString(drv["dane"]));

                    // The identifier always becomes the requested modelId, whatever Deserialize
                    // set.
                    model.Identyfikator = modelId;
                    // When the loading server and the model's own data server are both Access
                    // servers, the model's server takes the loader's location. Later data calls
                    // through model.SerwerDanych then use the same location the model was read
                    // from.
                    if (serwer is SerwerDanychMsAccess && model.SerwerDanych is SerwerDanychMsAccess)
                    {
                        ((SerwerDanychMsAccess)model.SerwerDanych).Lokalizacja = ((SerwerDanychMsAccess)serwer).Lokalizacja;
                    }
                    return model;
                }
                return null;
            }
            catch (Exception exc)
            {
                Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Blad, "Wystąpił błąd podczas pobierania modelu", exc);
            }
            finally
            {
                serwer.Rozlacz();
            }
            return null;
        }

        /// <summary>
        /// Storage returns the model's identifier, with int.MinValue meaning the save failed. The
        /// value is written onto the model either way, so a failed save leaves Identifikator at
        /// int.MinValue. Exceptions are logged as critical and also shown to the user with a
        /// localized message.
        /// </summary>
        public bool ZapiszModel(ISerwerDanych serwer, Model model)
        {
            try
            {
                if (serwer.Polacz("MireMex"))
                {
                    model.Identyfikator = serwer.Instance.ZapiszModel(model);
                    return model.Identyfikator != int.MinValue;
                }
                return false;
            }
            catch (Exception exc)
            {
                Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.BladKrityczny, "Nie udało się zapisanie modelu", exc);
                Lib.Komunikaty.ShowError(Lang("NieUdaloSieZapisanieModelu"), exc);
            }
            finally
            {
                serwer.Rozlacz();
            }
            return false;
        }

        /// <summary>
        /// Returns the storage result. A failed connection or an exception gives false.
        /// </summary>
        public bool UsunModel(ISerwerDanych serwer, Model model)
        {
            try
            {
                if (serwer.Polacz("MireMex"))
                {
                    return serwer.Instance.UsunModel(model);
                }
                return false;
            }
            catch (Exception exc)
            {
                Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Blad, "Wystąpił błąd podczas usuwania modelu", exc);
            }
            finally
            {
                serwer.Rozlacz();
            }
            return false;
        }

        /// <summary>
        /// Filters run in place on the list from storage, and both may apply. For example, with
        /// both flags set, [A (cube, published), B (cube, unpublished), C (no cube)] becomes [A]. A
        /// failed connection falls through to the final return null.
        /// </summary>
        public List<ModelInfo> PobierzListeModeli(ISerwerDanych serwer, bool tylkoZKostkaOLAP, bool tylkoOpublikowane)
        {
            try
            {
                if (serwer.Polacz("MireMex"))
                {
                    List<ModelInfo> modele = serwer.Instance.PobierzListeModeli(serwer);
                    int i;
                    if (tylkoZKostkaOLAP)
                    {
                        // The loop walks backwards so that RemoveAt does not shift the next
                        // unchecked item into an index already passed.
                        for (i = modele.Count - 1; i > -1; i--)
                        {
                            if (!modele[i].KostkaOLAP)
                                modele.RemoveAt(i);
                        }
                    }
                    if (tylkoOpublikowane)
                    {
                        for (i = modele.Count - 1; i > -1; i--)
                        {
                            if (!modele[i].Opublikowany)
                                modele.RemoveAt(i);
                        }
                    }
                    return modele;
                }
            }
            catch (Exception exc)
            {
                Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Blad, "Wystąpił błąd podczas pobierania listy modeli", exc);
            }
            finally
            {
                serwer.Rozlacz();
            }
            return null;
        }

        /// <summary>
        /// Same as the filtered overload with both filters off.
        /// </summary>
        public List<ModelInfo> PobierzListeModeli(ISerwerDanych serwer)
        {
            return this.PobierzListeModeli(serwer, false, false);
        }

        /// <summary>
        /// A failed connection or an exception gives false, so the caller cannot tell a failure
        /// from a name that is taken. On success the method disconnects before returning, and the
        /// finally block then calls Rozlacz again.
        /// </summary>
        public bool NazwaModeluUnikalna(ISerwerDanych serwer, string nazwaSQL, int wykluczonyModelId)
        {
            try
            {
                if (serwer.Polacz("MireMex"))
                {
                    bool wynik = serwer.Instance.NazwaModeluUnikalna(nazwaSQL, wykluczonyModelId);
                    serwer.Rozlacz();
                    return wynik;
                }
                return false;
            }
            catch (Exception exc)
            {
                Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Blad, "Wystąpił błąd podczas sprawdzania czy nazwa modelu jest unikalna", exc);
            }
            finally
            {
                serwer.Rozlacz();
            }
            return false;
        }

        /// <summary>
        /// Forwards to the model's data server. The database name comes from model.NazwaSQLBazy.
        /// </summary>
        public int PobierzIdentyfikatorPozycjiAtrybutuWymiaru(Model model, string nazwaModeluSQL, string nazwaSQL, string wartosc,
            TypWartosci typWartosci, string nazwaAtrybutuNadrzednego, int identyfikatorAtrybutuNadrzednego, bool wymiarWspolny, bool musiIstniec, bool modelPosiadaKontroleUprawnien)
        {
            return model.SerwerDanych.Instance.PobierzIdentyfikatorPozycjiAtrybutuWymiaru(musiIstniec, model.NazwaSQLBazy, nazwaSQL, wartosc,
                typWartosci, nazwaAtrybutuNadrzednego, identyfikatorAtrybutuNadrzednego, wymiarWspolny, modelPosiadaKontroleUprawnien);
        }

        /// <summary>
        /// Overload for an attribute with no parent: it passes a null parent name and int.MinValue
        /// as the parent identifier.
        /// </summary>
        public int PobierzIdentyfikatorPozycjiAtrybutuWymiaru(Model model, string nazwaModeluSQL, string nazwaSQL, string wartosc,
            TypWartosci typWartosci, bool wymiarWspolny, bool musiIstniec, bool modelPosiadaKontroleUprawnien)
        {
            return this.PobierzIdentyfikatorPozycjiAtrybutuWymiaru(model, nazwaModeluSQL, nazwaSQL, wartosc,
                typWartosci, null, int.MinValue, wymiarWspolny, musiIstniec, modelPosiadaKontroleUprawnien);
        }

        /// <summary>
        /// Forwards directly to the given server, with no connect or disconnect here.
        /// </summary>
        public void PoprawAktualnoscWymiaruWersja(ISerwerDanych serwerDanych, string nazwaSQLBazy, Dictionary<string, int> identyfikatoryAtrybutowPowiazanych)
        {
            serwerDanych.Instance.PoprawAktualnoscWymiaruWersja(nazwaSQLBazy, identyfikatoryAtrybutowPowiazanych);
        }

        /// <summary>
        /// Uses the model's own data server and database name.
        /// </summary>
        public void PoprawAktualnoscWymiaruWersja(Model model, Dictionary<string, int> identyfikatoryAtrybutowPowiazanych)
        {
            this.PoprawAktualnoscWymiaruWersja(model.SerwerDanych, model.NazwaSQLBazy, identyfikatoryAtrybutowPowiazanych);
        }

        #region Funkcje związane z zapisywaniem, odczytywaniem danych

        /// <summary>
        /// Forwards one row, keyed by dimension attribute position identifiers and the model object
        /// identifier, together with its measure values.
        /// </summary>
        public bool ZapisywanieDanych_ZapiszWiersz(Model model, Dictionary<AtrybutWymiaru, int> atrybutyWymiarow, int identyfikatorObiektuModelu, Dictionary<Measure, object> miary)
        {
            return model.SerwerDanych.Instance.ZapisywanieDanych_ZapiszWiersz(model, atrybutyWymiarow, identyfikatorObiektuModelu, miary);
        }

        /// <summary>
        /// Reads the value of one measure for the row picked by the same keys as in saving.
        /// </summary>
        public object OdczytywanieDanych_OdczytajWiersz(Model model, Dictionary<AtrybutWymiaru, int> atrybutyWymiarow, int identyfikatorObiektuModelu, Measure miara)
        {
            return model.SerwerDanych.Instance.OdczytywanieDanych_OdczytajWiersz(model, atrybutyWymiarow, identyfikatorObiektuModelu, miara);
        }

        #endregion

        #region Funkcje związane z wymiarami wspólnymi

        /// <summary>
        /// Loads the flat table of shared attributes, disconnects, then builds the attribute chains
        /// from the rows. Connection failure gives an empty list, not null. After an exception dt
        /// stays null, so the list is also empty.
        /// </summary>
        public List<WspolnyAtrybutWymiaru> PobierzListeAtrybutowWymiarowWspolnych(ISerwerDanych serwer)
        {
            List<WspolnyAtrybutWymiaru> lista = new List<WspolnyAtrybutWymiaru>();
            DataTable dt = null;
            try
            {
                if (serwer.Polacz("MireMex"))
                    dt = serwer.Instance.WymiaryWspolne_PobierzListeAtrybutowWymiarow();
                else
                    return lista;
            }
            catch (Exception exc)
            {
                Lib.Log.Add(GetType(), Lib.LogObjects.Kategoria.Blad, "Wystąpił błąd podczas pobierania listy atrybutów wymiarów wspólnych", exc);
            }
            finally
            {
                serwer.Rozlacz();
            }

            // The DBNull key picks rows whose wspolnyAtrybutWymiaru_id is empty. These are the
            // chain heads that no other row points above.
            object[] szypuleWyszukujaceAtrybutPodrzedny = new object[] { System.DBNull.Value };

            if (dt != null)
            {
                // FindRows searches on the view's sort column, so Sort must be set before the
                // search.
                dt.DefaultView.Sort = "wspolnyAtrybutWymiaru_id";
                foreach (DataRowView rw in dt.DefaultView.FindRows(szypuleWyszukujaceAtrybutPodrzedny))
                    lista.Add(UtworzWymiarWspolny(rw, dt));
            }
            return lista;
        }

        /// <summary>
        /// Builds one attribute from its row, then looks for the rows whose
        /// wspolnyAtrybutWymiaru_id equals its identifier. Exactly one match becomes its child, and
        /// the method recurses into it. For example, rows 1 (null), 2 (→1) and 3 (→2) give the
        /// chain 1 → 2 → 3.
        /// </summary>
        private WspolnyAtrybutWymiaru UtworzWymiarWspolny(DataRowView drv, DataTable dt)
        {
            WspolnyAtrybutWymiaru aw = new WspolnyAtrybutWymiaru(Lib.Conv.ToInt32(drv["id"]),  //ID
            Lib.Conv.ToString(drv["opisUzytkownika"]),                                                   //OpisUzytkownika
            Lib.Conv.ToString(drv["nazwa"]),                                                            //Nazwa
            MireMex.Model.Serwery.DBTools.TypWartosciFromString(Lib.Conv.ToString(drv["typWartosci"])),   //TypWartosci
            Lib.Conv.ToInt32(drv["dokladnoscWartosci"]),                                                 //DokladnoscWartosci
            Lib.Conv.ToBoolean(drv["wymiarCzasu"]),                                                      //WymiarCzasu
            (Wymiar.RodzajWymiaruCzasuEnum)Lib.Conv.ToInt32(drv["rodzajWymiaruCzasu"]),                        //RodzajWymiaruCzasu
            Lib.Conv.ToDateTime(drv["wymiarCzasuOd"]),                                                   //WymiarCzasuOd
            Lib.Conv.ToDateTime(drv["wymiarCzasuDo"]),                                                   //WymiarCzasuDo
            Lib.Conv.ToBoolean(drv["ograniczWartosciDoZdefiniowanejListy"]),                             //OgraniczWartosciDoZdefiniowanejListy
            Lib.Conv.ToBoolean(drv["widocznyJakoWiecejPolWKostce"]));                                    //WidocznyJakoWiecejPolWKostce

            object[] szypuleWyszukujaceAtrybutPodrzedny = new object[] { aw.Identyfikator };

            // The sort is set again on each call because FindRows depends on it.
            dt.DefaultView.Sort = "wspolnyAtrybutWymiaru_id";
            DataRowView[] rows = dt.DefaultView.FindRows(szypuleWyszukujaceAtrybutPodrzedny);
            // A child is attached only when exactly one row matches. With zero or several matches,
            // the chain ends here.
            if (rows.Length == 1)
            {
                aw.AtrybutPodrzedny = UtworzWymiarWspolny(rows[0], dt);
                // Adds the back link, so the chain can be walked in both directions.
                aw.AtrybutPodrzedny.AtrybutNadrzedny = aw;
            }

            return aw;
        }

        #endregion

        #region Funkcje optymalizacyjne. Np. modyfikuję odczytywane informacje.

        /// <summary>
        /// Forwards to the model's data server.
        /// </summary>
        public List<int> PobierzIdentyfikatoryTabeli(Model model, string nazwaTabeli)
        {
            return model.SerwerDanych.Instance.PobierzIdentyfikatoryTabeli(model, nazwaTabeli);
        }

        #endregion

        #region Funkcja poprawienia struktury modelu w zależności od tego jak wyglą baza MS SQL

        /// <summary>
        /// Brings the model in line with bazaDanych (the model's own tables) and bazaDanychSW
        /// (shared-dimension tables with the "_ww_" prefix). Measures follow the columns of _dane,
        /// and the business model follows the presence of _model. Non-shared dimensions are rebuilt
        /// from reference tables. Shared dimensions are built for tables that _dane references and
        /// that exist only among the _ww_ tables.
        /// </summary>
        public void PoprawStruktureModelu(Model model, MireMex.Model.Struktura.KreatorBazyDanych.Obiekty.BazaDanych bazaDanych, MireMex.Model.Struktura.KreatorBazyDanych.Obiekty.BazaDanych bazaDanychSW)
        {
            //miary
            MireMex.Model.Struktura.KreatorBazyDanych.Obiekty.Tabela tabela = bazaDanych["_dane"];
            // Without a _dane table, measures are left as they are and the shared-dimension step
            // at the end is skipped too.
            if (tabela != null)
            {
                // Measures whose SQL column is gone from _dane are collected during the scan and
                // removed only after it.
                List<Measure> miaryDoUsuniecia = new List<Measure>();
                foreach (Measure miara in model.MiaryFizyczne)
                {
                    if (!tabela.PosiadaKolumneONazwie(miara.NazwaSQL))
                        miaryDoUsuniecia.Add(miara);
                }
                foreach (Measure miaraDoUsuniecia in miaryDoUsuniecia)
                    model.Miary.Remove(miaraDoUsuniecia);

                // Each remaining data column without a measure of the same SQL name gets a new Sum
                // measure. For example, a column "ilosc" with no measure adds Measure(Sum,
                // "ilosc"), while "_klient_id" is skipped.
                foreach (MireMex.Model.Struktura.KreatorBazyDanych.Obiekty.Kolumna k_tabela in tabela.Kolumny)
                {
                    if (k_tabela.Nazwa == "id")
                        continue;
                    if (k_tabela.Nazwa == "_wersja")
                        continue;
                    if (k_tabela.Nazwa == "_wersja_aktualna")
                        continue;
                    // Columns shaped "_..._id" are references to dimension tables, not measures.
                    if (k_tabela.Nazwa.StartsWith("_") && k_tabela.Nazwa.EndsWith("_id"))
                        continue;

                    if (model.ZnajdzMiarePoNazwieSQL(k_tabela.Nazwa) == null)
                        model.Miary.Add(new Measure(model, k_tabela.TypWartosci, TypAgregacjiMiary.Sum, k_tabela.Nazwa, ""));
                }
            }

            //Medele biznesowe
            if (bazaDanych["_model"] == null)
            {
                // No _model table: any existing business model is replaced by a new one and marked
                // as unused.
                model.ModelBiznesowy = new ModelBiznesowy(model);
                model.ModelBiznesowyNiewykorzystywany = true;
            }
            else
            {
                // A business model that is already present is kept, and only marked as used.
                if (model.ModelBiznesowy == null)
                {
                    model.ModelBiznesowy = new ModelBiznesowy(model);
                }
                model.ModelBiznesowyNiewykorzystywany = false;
            }

            //Wymiary
            List<string> nazwyTabelReferencyjnychJakoWymiary = new List<string>();
            // Every table except _dane, _model and the permission tables is taken as a dimension
            // attribute table.
            foreach (MireMex.Model.Struktura.KreatorBazyDanych.Obiekty.Tabela t in bazaDanych.Tabele)
            {
                if (t.Nazwa == "_dane")
                    continue;
                if (t.Nazwa == "_model")
                    continue;
                if (t.Nazwa == "_uprawnienia_do_atrybutowWymiarow")
                    continue;
                if (t.Nazwa == "_uprawnienia_do_miar")
                    continue;
                if (t.Nazwa == "_uprawnienia_uzytkownik")
                    continue;
                if (t.Nazwa == "_uprawnienia_miara")
                    continue;
                if (t.Nazwa == "_uprawnienia_grupa")
                    continue;
                if (t.Nazwa == "_uprawnienia_atrybutWymiaru")
                    continue;

                nazwyTabelReferencyjnychJakoWymiary.Add(t.Nazwa);
            }

            List<Wymiar> wymiaryUtworzone = new List<Wymiar>();
            // Only tables that reference no other table start a dimension. From each one, the loop
            // follows the table that references the current one, adding a child attribute at each
            // step. It stops at _dane or when no table references the current one.
            foreach (MireMex.Model.Struktura.KreatorBazyDanych.Obiekty.Tabela t in bazaDanych.Tabele)
            {
                if (nazwyTabelReferencyjnychJakoWymiary.Contains(t.Nazwa))
                {
                    if (t.ListaTabelReferencyjnych().Count == 0)
                    {
                        //tworzenie całego wymiaru
                        Wymiar wymiar = new Wymiar(model, t.Nazwa, "", false);

                        AtrybutWymiaru alWymiaruPoprzedni = null;
                        //tworzenie wszystkich atrybutów
                        MireMex.Model.Struktura.KreatorBazyDanych.Obiekty.Tabela t1 = t;
                        while (t1 != null && t1.Nazwa != "_dane")
                        {
                            // Each attribute table is expected to have a "wartosc" column, and its
                            // type becomes the attribute's value type.
                            MireMex.Model.Struktura.KreatorBazyDanych.Obiekty.Kolumna k_wartosc = t1["wartosc"];
                            // An existing attribute with the same SQL name supplies the display
                            // name and flags. Otherwise the table name is used and the flags are
                            // false.
                            AtrybutWymiaru atrybut = model.ZnajdzAtrybutWymiaruPoNazwieSQL(t1.Nazwa);

                            if (alWymiaruPoprzedni == null)
                            {
                                alWymiaruPoprzedni = new AtrybutWymiaru(model, wymiar,
                                    atrybut != null ? atrybut.Nazwa : t1.Nazwa, k_wartosc.TypWartosci,
                                    atrybut != null && atrybut.OgraniczWartosciDoZdefiniowanejListy,
                                    atrybut != null && atrybut.WidocznyJakoWiecejPolWKostce)
                                {
                                    WspolnyOpublikowany = atrybut != null && atrybut.WspolnyOpublikowany
                                };
                                wymiar.AtrybutWymiaru = alWymiaruPoprzedni;
                            }
                            else
                            {
                                alWymiaruPoprzedni.AtrybutPodrzedny = new AtrybutWymiaru(model, wymiar,
                                    atrybut != null ? atrybut.Nazwa : t1.Nazwa, k_wartosc.TypWartosci,
                                    atrybut != null && atrybut.OgraniczWartosciDoZdefiniowanejListy,
                                    atrybut != null && atrybut.WidocznyJakoWiecejPolWKostce)
                                {
                                    WspolnyOpublikowany = atrybut != null && atrybut.WspolnyOpublikowany,
                                    AtrybutNadrzedny = alWymiaruPoprzedni
                                };
                                alWymiaruPoprzedni = alWymiaruPoprzedni.AtrybutPodrzedny;
                            }

                            // For example, region ← miasto ← _dane gives attribute region with
                            // child miasto, and the loop stops when the next table found is _dane.
                            t1 = bazaDanych.ZnajdzTabeleReferujaca(t1.Nazwa);
                        }

                        // This runs before the old non-shared dimensions are removed, so the old
                        // dimension that owned the top attribute can still be found and its names
                        // and time settings carried over.
                        AtrybutWymiaru atrybutKodSPO = model.ZnajdzAtrybutWymiaruPoNazwieSQL(wymiar.AtrybutWymiaru.NazwaSQL);
                        if (atrybutKodSPO != null)
                        {
                            wymiar.Nazwa = atrybutKodSPO.Wymiar.Nazwa;
                            wymiar.NazwaSQL = atrybutKodSPO.Wymiar.NazwaSQL;
                            wymiar.OpisUzytkownika = atrybutKodSPO.Wymiar.OpisUzytkownika;
                            wymiar.RodzajWymiaruCzasu = atrybutKodSPO.Wymiar.RodzajWymiaruCzasu;
                            wymiar.WymiarCzasu = atrybutKodSPO.Wymiar.WymiarCzasu;
                            wymiar.WymiarCzasuOd = atrybutKodSPO.Wymiar.WymiarCzasuOd;
                            wymiar.WymiarCzasuDo = atrybutKodSPO.Wymiar.WymiarCzasuDo;
                            wymiar.WymiarCzasuNumeryczny = atrybutKodSPO.Wymiar.WymiarCzasuNumeryczny;
                        }

                        wymiaryUtworzone.Add(wymiar);
                    }
                }
            }


            // Every non-shared dimension is dropped and replaced by the rebuilt ones. Shared
            // dimensions stay here and are handled below.
            for (int i = model.Wymiary.Count - 1; i >= 0; i--)
            {
                if (!model.Wymiary[i].Wspolny)
                    model.Wymiary.RemoveAt(i);
            }
            model.Wymiary.AddRange(wymiaryUtworzone);


            if (tabela != null)
            {
                foreach (string tabelaReferencyjna in tabela.ListaTabelReferencyjnych())
                {
                    string tabelaReferencyjnaSQL = tabelaReferencyjna;
                    // A reference named "model" points at the table "_model".
                    if (tabelaReferencyjna == "model")
                        tabelaReferencyjnaSQL = "_" + tabelaReferencyjna;

                    // A shared dimension is built only when the referenced table is absent from
                    // the model database but has a "_ww_" table in the shared database.
                    if (bazaDanych[tabelaReferencyjnaSQL] == null && bazaDanychSW["_ww_" + tabelaReferencyjnaSQL] != null)
                    {
                        //tworzenie całego wymiaru
                        Wymiar wymiarWspolny = new Wymiar(model, "", "", true);

                        AtrybutWymiaru alWymiaruPoprzedni = null;
                        //tworzenie wszystkich atrybutów
                        MireMex.Model.Struktura.KreatorBazyDanych.Obiekty.Tabela t1 = bazaDanychSW["_ww_" + tabelaReferencyjnaSQL];
                        // The walk goes upward: it starts at the table referenced by _dane and
                        // adds a parent at each step. When it ends, alWymiaruPoprzedni is the top
                        // attribute. For example, _ww_miasto → _ww_region gives miasto with parent
                        // region.
                        while (t1 != null)
                        {
                            MireMex.Model.Struktura.KreatorBazyDanych.Obiekty.Kolumna k_wartosc = t1["wartosc"];
                            // The 4-character "_ww_" prefix is stripped so the name matches the
                            // model's attribute SQL names.
                            AtrybutWymiaru atrybut = model.ZnajdzAtrybutWymiaruPoNazwieSQL(t1.Nazwa.StartsWith("_ww_", StringComparison.InvariantCultureIgnoreCase) ? t1.Nazwa.Substring(4) : t1.Nazwa);

                            if (alWymiaruPoprzedni == null)
                            {
                                alWymiaruPoprzedni = new AtrybutWymiaru(model, wymiarWspolny, atrybut != null ? atrybut.Nazwa : t1.Nazwa.Substring(4),
                                    k_wartosc.TypWartosci,
                                    atrybut != null && atrybut.OgraniczWartosciDoZdefiniowanejListy,
                                    atrybut != null && atrybut.WidocznyJakoWiecejPolWKostce)
                                {
                                    WspolnyOpublikowany = atrybut != null && atrybut.WspolnyOpublikowany
                                };
                            }
                            else
                            {
                                alWymiaruPoprzedni.AtrybutNadrzedny = new AtrybutWymiaru(model, wymiarWspolny,
                                    atrybut != null ? atrybut.Nazwa : t1.Nazwa.Substring(4),
                                    k_wartosc.TypWartosci,
                                    atrybut != null && atrybut.OgraniczWartosciDoZdefiniowanejListy,
                                    atrybut != null && atrybut.WidocznyJakoWiecejPolWKostce)
                                {
                                    WspolnyOpublikowany = atrybut != null && atrybut.WspolnyOpublikowany,
                                    AtrybutPodrzedny = alWymiaruPoprzedni
                                };
                                alWymiaruPoprzedni = alWymiaruPoprzedni.AtrybutNadrzedny;
                            }

                            List<string> nazwyTR = t1.ListaTabelReferencyjnych();
                            if (nazwyTR.Count > 0)
                                t1 = bazaDanychSW["_ww_" + nazwyTR[0]];
                            else
                                t1 = null;
                        }

                        // The top attribute's old dimension supplies names and time settings. If
                        // there is none, the dimension is named after the top attribute and has no
                        // time kind.
                        if(alWymiaruPoprzedni !=null)
                        {
                            AtrybutWymiaru atrybutKodSPO = model.ZnajdzAtrybutWymiaruPoNazwieSQL(alWymiaruPoprzedni.NazwaSQL);
                            if (atrybutKodSPO != null)
                            {
                                wymiarWspolny.Nazwa = atrybutKodSPO.Wymiar.Nazwa;
                                wymiarWspolny.NazwaSQL = atrybutKodSPO.Wymiar.NazwaSQL;
                                wymiarWspolny.OpisUzytkownika = atrybutKodSPO.Wymiar.OpisUzytkownika;
                                wymiarWspolny.RodzajWymiaruCzasu = atrybutKodSPO.Wymiar.RodzajWymiaruCzasu;
                                wymiarWspolny.WymiarCzasu = atrybutKodSPO.Wymiar.WymiarCzasu;
                                wymiarWspolny.WymiarCzasuOd = atrybutKodSPO.Wymiar.WymiarCzasuOd;
                                wymiarWspolny.WymiarCzasuDo = atrybutKodSPO.Wymiar.WymiarCzasuDo;
                                wymiarWspolny.WymiarCzasuNumeryczny = atrybutKodSPO.Wymiar.WymiarCzasuNumeryczny;
                            }
                            else
                            {
                                wymiarWspolny.Nazwa = alWymiaruPoprzedni.Nazwa;
                                wymiarWspolny.NazwaSQL = alWymiaruPoprzedni.NazwaSQL;
                                wymiarWspolny.OpisUzytkownika = "";
                                wymiarWspolny.RodzajWymiaruCzasu = Wymiar.RodzajWymiaruCzasuEnum.Brak;
                            }
                        }
                        // The top attribute of the chain becomes the dimension's root attribute.
                        wymiarWspolny.AtrybutWymiaru = alWymiaruPoprzedni;

                        // An existing shared dimension with the same SQL name is replaced, so
                        // repeated runs do not add duplicates.
                        for (int i = model.Wymiary.Count - 1; i >= 0; i--)
                        {
                            if (model.Wymiary[i].Wspolny && model.Wymiary[i].NazwaSQL == wymiarWspolny.NazwaSQL)
                                model.Wymiary.RemoveAt(i);
                        }
                        model.Wymiary.Add(wymiarWspolny);
                    }
                }
            }
        }

        #endregion
    }

}
