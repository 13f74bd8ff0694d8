/*
 * Builds and supports the SQL that writes one measure value into a model's _dane table from a BI
 * formula call. ZMIARA_ZAPIS is the public entry point: it checks the licence and places the value
 * in the first empty dimension slot before calling ZMIARA. UtworzZapytanieUPDATE and
 * UtworzZapytanieINSERT hand their statement back through an out StringBuilder and return null on
 * success. Any other return value is an error from ZMIARA_ZwrocBlad, and the statement text is
 * then empty or incomplete. Each builder has an MS Access branch with nested parenthesized joins
 * and a SQL Server branch with flat inner joins. RozbijHierarchie splits pipe-joined
 * dimension/value pairs into separate slots, and KonwertujWartoscWzgledemTypu turns every value
 * into a SQL literal.
 */
using System;
using System.Text;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using MireMex;
using MireMex.Ixdavel.Bufor;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.Struktura;
using MireMex.Model.Struktura.Uprawnienia.Menadzer;
using MireMex.Model.Zrodla;
using MireMex.Model.Serwery;

namespace Ixdavel
{
    /// <summary>
    /// Klasa funkcji obslugujacych dotychczas formuly BI
    /// </summary>
    public partial class BI
    {
        /// <summary>
        /// Builds an UPDATE that overwrites the chosen measure in the _dane rows that match the
        /// business model, the given dimension values and, with versioning, the current version.
        /// Permission aliases are numbered _UPR1, _UPR2 and so on by the attribute's position in
        /// listaAtrybutow. Each loop restarts its counter, so the join clauses and the WHERE
        /// conditions name the same alias for the same attribute.
        /// </summary>
        private object UtworzZapytanieUPDATE(ZrodloModel mz, PozycjaBuforaModel daneModelu, object miara, AtrybutWymiaru[] atrybutyWymiarow, object[] wymiary, object[] wartosci, AutentykacjaUzytkownik AU, UprawnieniaGrup UPRAWNIENIA, List<AtrybutWymiaru> listaAtrybutow, object model_biznesowy, object wartoscZapisywana, out StringBuilder UPDATE)
        {
            UPDATE = new StringBuilder();

            // A Missing.Value value means there is nothing to write: UPDATE stays empty and the
            // method still returns null.
            if (wartoscZapisywana != Missing.Value)
            {
                if (mz.SerwerDanych is SerwerDanychMsAccess)
                {
                    // Ids of the shared-dimension leaf values, keyed by leaf NazwaSQL. In this
                    // branch shared dimensions are filtered by these ids directly on _dane, and
                    // their value tables are never joined.
                    Dictionary<string, string> identyfikatoryWymiarowWspolnych = ZgromadzIDyWymiarowWspolnychDlaMsAccess(mz, atrybutyWymiarow, wymiary, wartosci, listaAtrybutow);

                    //ustawienia update'a
                    UPDATE.Append(" ([_dane]) ");

                    // Access needs every join in parentheses, so each join below wraps the whole
                    // expression built so far. Insert(0, ...) puts "(table INNER JOIN" in front
                    // and the matching " ON ...)" is appended at the end. Starting from ([_dane])
                    // and joining leaf table X gives ([X] INNER JOIN ([_dane]) ON [X].[id] =
                    // [_dane].[_X_id]).
                    int licznikAtrybutow = 0;
                    if (daneModelu.PosiadaKontroleUprawnien)
                    {
                        foreach (AtrybutWymiaru aw in listaAtrybutow)
                        {
                            AtrybutWymiaru atrybut = aw;

                            licznikAtrybutow++;

                            // Shared attributes get only a permission alias here, joined straight
                            // to their leaf id column in _dane, because their value tables are not
                            // joined in this branch.
                            if (atrybut.Wymiar.Wspolny)
                            {
                                AtrybutWymiaru atrybutLisc = atrybut.Leaf;

                                UPDATE.Insert(0, " ([_uprawnienia_do_atrybutowWymiarow] as [_UPR" + licznikAtrybutow + "] INNER JOIN ");
                                UPDATE.AppendFormat(" ON [_UPR" + licznikAtrybutow + "].[_wartosc_id] = [_dane].[_{0}_id]) ", atrybutLisc.NazwaSQL);
                            }
                        }
                    }

                    // The counter restarts so non-shared attributes take the same _UPR numbers as
                    // their positions in listaAtrybutow. Each position therefore gets exactly one
                    // alias across both loops.
                    licznikAtrybutow = 0;
                    foreach (AtrybutWymiaru aw in listaAtrybutow)
                    {
                        AtrybutWymiaru atrybut = aw;

                        licznikAtrybutow++;

                        if (!atrybut.Wymiar.Wspolny)
                        {
                            AtrybutWymiaru atrybutLisc = atrybut.Leaf;

                            UPDATE.Insert(0, " ([" + atrybutLisc.NazwaSQL + "] INNER JOIN ");
                            // The permission alias is inserted after the leaf table, so it ends up
                            // outermost. Its ON clause, appended after the leaf's, can therefore
                            // refer to the leaf table's id.
                            if (daneModelu.PosiadaKontroleUprawnien)
                                UPDATE.Insert(0, " ([_uprawnienia_do_atrybutowWymiarow] as [_UPR" + licznikAtrybutow + "] INNER JOIN ");

                            UPDATE.AppendFormat(" ON [{0}].[id] = [_dane].[_{0}_id]) ", atrybutLisc.NazwaSQL);
                            if (daneModelu.PosiadaKontroleUprawnien)
                                UPDATE.AppendFormat(" ON [_UPR" + licznikAtrybutow + "].[_wartosc_id] = [{0}].[id]) ", atrybutLisc.NazwaSQL);

                            // Walks up the parent chain so each ancestor table is joined through
                            // its child's _<parent>_id column. The filters below can then match a
                            // value at any level of the hierarchy by that level's table name.
                            while (atrybutLisc.AtrybutNadrzedny != null)
                            {
                                UPDATE.Insert(0, " ([" + atrybutLisc.AtrybutNadrzedny.NazwaSQL + "] INNER JOIN ");
                                UPDATE.AppendFormat(" ON [{0}].[id] = [{1}].[_{0}_id]) ", atrybutLisc.AtrybutNadrzedny.NazwaSQL, atrybutLisc.NazwaSQL);

                                atrybutLisc = atrybutLisc.AtrybutNadrzedny;
                            }
                        }
                    }
                    // The UPDATE keyword is added last because the join loops kept inserting at
                    // position 0.
                    UPDATE.Insert(0, "UPDATE ");
                    // The measure column is looked up in ListaMiar by the lower-cased measure
                    // name. A value that does not parse as a number is written as SQL null (see
                    // KonwertujWartoscWzgledemTypu).
                    UPDATE.AppendFormat(" SET [_dane].[{0}] = {1}", daneModelu.ListaMiar[miara.ToString().ToLower()], KonwertujWartoscWzgledemTypu(TypWartosci.twLiczbaZmiennoprzecinkowa, wartoscZapisywana.ToString()));

                    // An empty business-model argument is accepted only when the model does not
                    // use that dimension, and a given one only when it does; either mismatch
                    // returns an error. WHERE 1 = 1 lets every later condition begin with "and".
                    if (model_biznesowy == null || model_biznesowy.ToString().Trim() == "")
                    {
                        if (daneModelu.ModelBiznesowyNiewykorzystany == false)
                            return ZMIARA_ZwrocBlad(Lang.GetMsg("ModelPosiadaWymiarModelBiznesowy"));

                        UPDATE.Append(" WHERE 1 = 1 ");
                    }
                    else
                    {
                        if (daneModelu.ModelBiznesowyNiewykorzystany == true)
                            return ZMIARA_ZwrocBlad(Lang.GetMsg("ModelNiePosiadaWymiaruModelBiznesowy"));

                        // The named object must exist in ListaObiektowModeluBiznesowego; its Id
                        // limits the update to that business model's rows.
                        UPDATE.AppendFormat(" WHERE [_dane].[_model_id] = {0} ", daneModelu.ListaObiektowModeluBiznesowego[model_biznesowy.ToString()].Id);
                    }

                    bool czyZdefiniowanoWersje = false;
                    List<string> listaPrzetworzonychDozwolonychAtrybutow = new List<string>();
                    // Reads dimension/value pairs in order, at most 30, and stops at the first
                    // slot where either side is Missing.Value, so pairs after a gap are not read.
                    for (int i = 0; (i < 30 && wymiary[i] != Missing.Value && wartosci[i] != Missing.Value); i++)
                    {
                        string wartosc = MireMex.ModulStartowy.Connector.PodajWartoscParametru(wartosci[i]);

                        // A pair whose attribute is wersja filters on the version columns of _dane
                        // instead of a dimension table and produces no join.
                        if (atrybutyWymiarow[i].NazwaSQL == "wersja")
                        {
                            czyZdefiniowanoWersje = true;
                            // Under global versioning the version is stored as an integer.
                            // Separators are stripped first, so "1,000" or "1.000" both become
                            // 1000. With decimal numbering it is stored in tenths, so "2" becomes
                            // 20 and "1.5" becomes 15.
                            if (daneModelu.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                                wartosc = Lib.Conv.ToString(MireMex.Model.Model.OdczytajNumerWersji(wartosc, daneModelu.RodzajWersjonowaniaMiar, daneModelu.RodzajNumerowaniaWersjonowaniaMiar));

                            // Only the row of that version still flagged current (_wersja_aktualna
                            // not 0) is updated.
                            UPDATE.AppendFormat("and [_dane].[_wersja] = {0} and [_dane].[_wersja_aktualna] <> 0 ", KonwertujWartoscWzgledemTypu(TypWartosci.twLiczbaZmiennoprzecinkowa, wartosc));
                            continue;
                        }

                        // Shared attributes are filtered by the precomputed leaf id. The list
                        // makes sure that id condition is added once when several pairs belong to
                        // the same shared dimension and so share a leaf.
                        if (atrybutyWymiarow[i].Wymiar.Wspolny)
                        {
                            if (!listaPrzetworzonychDozwolonychAtrybutow.Contains(atrybutyWymiarow[i].Leaf.NazwaSQL))
                            {
                                UPDATE.AppendFormat("and [_dane].[_{0}_id] = {1} ", atrybutyWymiarow[i].Leaf.NazwaSQL, identyfikatoryWymiarowWspolnych[atrybutyWymiarow[i].Leaf.NazwaSQL]);
                                listaPrzetworzonychDozwolonychAtrybutow.Add(atrybutyWymiarow[i].Leaf.NazwaSQL);
                            }
                            continue;
                        }
                        else
                        {
                            // Non-shared attributes compare the wartosc column of their own table,
                            // converted by the attribute's type. That table is in the query
                            // because the join loop added each leaf and all of its ancestors.
                            UPDATE.AppendFormat("and [{0}].[wartosc] = {1} ", atrybutyWymiarow[i].NazwaSQL, KonwertujWartoscWzgledemTypu(atrybutyWymiarow[i].TypWartosci, wartosc));
                        }
                    }
                    // Without an explicit version pair, only rows of the current version are
                    // touched.
                    if (!czyZdefiniowanoWersje && daneModelu.PosiadaWersjonowanieMiar)
                    {
                        UPDATE.AppendFormat("and [_dane].[_wersja_aktualna] <> 0 ");
                    }

                    // Each attribute in listaAtrybutow, shared or not, must be in the permission
                    // map, or an error is returned. Its alias is bound to the user's group and the
                    // attribute's id, so rows whose value has no permission entry for that group
                    // fall out of the join and stay unchanged.
                    if (daneModelu.PosiadaKontroleUprawnien)
                    {
                        licznikAtrybutow = 0;
                        foreach (AtrybutWymiaru aw in listaAtrybutow)
                        {
                            AtrybutWymiaru atrybut = aw;

                            licznikAtrybutow++;
                            
                            //ma uprawnienia!
                            AtrybutWymiaru atrybutLisc = atrybut.Leaf;
                            if (UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru.ContainsKey(atrybut.Leaf.NazwaSQL))
                            {
                                UPDATE.AppendFormat(@"and [_UPR" + licznikAtrybutow + "].[_uprawnienia_grupa_id] = {0} ", AU.Grupa.Id);
                                UPDATE.AppendFormat(@"and [_UPR" + licznikAtrybutow + "].[_uprawnienia_atrybutWymiaru_id] = {0} ", UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru[atrybut.Leaf.NazwaSQL]);
                            }
                            else
                            {
                                return ZMIARA_ZwrocBlad(Lang.GetMsg("WSystemieUprawnienNieZnalezionoAtrybutuWymiaru", atrybut.Leaf.Nazwa));
                            }
                        }
                    }
                }
                else
                {
                    // SQL Server accepts UPDATE ... FROM with flat inner joins, so each join is
                    // simply appended with no parentheses and no front insertions. The counter
                    // still numbers the _UPR aliases by position in listaAtrybutow.
                    int licznikAtrybutow = 0;
                    // On SQL Server the model lives in its own database, _sz_<model>. Shared
                    // dimensions are taken from the MireMex database with a _ww_ table
                    // prefix.
                    UPDATE.AppendFormat(@"update _dane set _dane.[{0}] = {1} from _sz_{2}.dbo._dane _dane ", daneModelu.ListaMiar[miara.ToString().ToLower()], KonwertujWartoscWzgledemTypu(TypWartosci.twLiczbaZmiennoprzecinkowa, wartoscZapisywana.ToString()), daneModelu.NazwaSQL);
                    foreach (AtrybutWymiaru aw in listaAtrybutow)
                    {
                        AtrybutWymiaru atrybut = aw;

                        licznikAtrybutow++;

                        AtrybutWymiaru atrybutLisc = atrybut.Leaf;

                        // For example, a non-shared leaf X in model M joins _sz_M.dbo.X on
                        // _dane._X_id = X.id. A shared leaf Y joins MireMex.dbo._ww_Y on
                        // _dane._Y_id = _ww_Y.id.
                        UPDATE.AppendFormat(@"inner join {0}.dbo.{1}{2} on _dane._{2}_id = {1}{2}.id ", atrybut.Wymiar.Wspolny ? @"MireMex" : @"_sz_" + daneModelu.NazwaSQL, atrybut.Wymiar.Wspolny ? @"_ww_" : @"", atrybutLisc.NazwaSQL);

                        // Unlike the Access branch, the permission alias always joins the value
                        // table, including for shared dimensions, and is always read from the
                        // model's own database.
                        if (daneModelu.PosiadaKontroleUprawnien)
                            UPDATE.AppendFormat(@"inner join _sz_{0}.dbo._uprawnienia_do_atrybutowWymiarow as _UPR{1} on _UPR{1}._wartosc_id = {2}{3}.id ", daneModelu.NazwaSQL, licznikAtrybutow, atrybut.Wymiar.Wspolny ? @"_ww_" : @"", atrybutLisc.NazwaSQL);

                        while (atrybutLisc.AtrybutNadrzedny != null)
                        {
                            // Here {1}{2} is the current child table and {1}{3} its parent. Both
                            // carry the same prefix, so a shared hierarchy is resolved entirely
                            // inside the MireMex database.
                            UPDATE.AppendFormat(@"inner join {0}.dbo.{1}{3} on {1}{2}._{3}_id = {1}{3}.id ", atrybut.Wymiar.Wspolny ? @"MireMex" : @"_sz_" + daneModelu.NazwaSQL, atrybut.Wymiar.Wspolny ? @"_ww_" : @"", atrybutLisc.NazwaSQL, atrybutLisc.AtrybutNadrzedny.NazwaSQL);

                            atrybutLisc = atrybutLisc.AtrybutNadrzedny;
                        }
                    }

                    if (model_biznesowy == null || model_biznesowy.ToString().Trim() == "")
                    {
                        if (daneModelu.ModelBiznesowyNiewykorzystany == false)
                            return ZMIARA_ZwrocBlad(Lang.GetMsg("ModelPosiadaWymiarModelBiznesowy"));

                        UPDATE.Append(@"WHERE 1 = 1 ");
                    }
                    else
                    {
                        if (daneModelu.ModelBiznesowyNiewykorzystany == true)
                            return ZMIARA_ZwrocBlad(Lang.GetMsg("ModelNiePosiadaWymiaruModelBiznesowy"));

                        UPDATE.AppendFormat(@"WHERE _model_id = {0} ", daneModelu.ListaObiektowModeluBiznesowego[model_biznesowy.ToString()].Id);
                    }

                    bool czyZdefiniowanoWersje = false;
                    // Unlike the Access branch, every pair, shared or not, is matched against its
                    // own value table's wartosc column, with no deduplication.
                    for (int i = 0; (i < 30 && wymiary[i] != Missing.Value && wartosci[i] != Missing.Value); i++)
                    {
                        string wartosc = MireMex.ModulStartowy.Connector.PodajWartoscParametru(wartosci[i]);

                        if (atrybutyWymiarow[i].NazwaSQL == "wersja")
                        {
                            czyZdefiniowanoWersje = true;
                            if (daneModelu.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                                wartosc = Lib.Conv.ToString(MireMex.Model.Model.OdczytajNumerWersji(wartosc, daneModelu.RodzajWersjonowaniaMiar, daneModelu.RodzajNumerowaniaWersjonowaniaMiar));

                            UPDATE.AppendFormat("and [_dane].[_wersja] = {0} and [_dane].[_wersja_aktualna] <> 0 ", KonwertujWartoscWzgledemTypu(TypWartosci.twLiczbaZmiennoprzecinkowa, wartosc));
                            continue;
                        }
                        
                        // Float, integer and money attributes are all compared as floats, and text
                        // values are quoted with apostrophes doubled. Any other type adds no
                        // condition, so that pair does not narrow the update.
                        switch (atrybutyWymiarow[i].TypWartosci)
                        {
                            case TypWartosci.twLiczbaZmiennoprzecinkowa:
                            case TypWartosci.twLiczba:
                            case TypWartosci.twMoneta:
                                // For a shared attribute Y this compares _ww_Y.wartosc, the table
                                // name the joins above brought in from the MireMex database.
                                UPDATE.AppendFormat("and {0}{1}.wartosc = {2} ", atrybutyWymiarow[i].Wymiar.Wspolny ? @"_ww_" : @"", atrybutyWymiarow[i].NazwaSQL, KonwertujWartoscWzgledemTypu(TypWartosci.twLiczbaZmiennoprzecinkowa, wartosc));
                                break;
                            case TypWartosci.twTekst:
                                UPDATE.AppendFormat("and {0}{1}.wartosc = '{2}' ", atrybutyWymiarow[i].Wymiar.Wspolny ? @"_ww_" : @"", atrybutyWymiarow[i].NazwaSQL, wartosc.Replace("'", "''"));
                                break;
                        }
                    }

                    if (!czyZdefiniowanoWersje && daneModelu.PosiadaWersjonowanieMiar)
                    {
                        UPDATE.AppendFormat("and [_dane].[_wersja_aktualna] <> 0 ");
                    }

                    // Same permission conditions as the Access branch, written without brackets.
                    if (daneModelu.PosiadaKontroleUprawnien)
                    {
                        licznikAtrybutow = 0;
                        foreach (AtrybutWymiaru aw in listaAtrybutow)
                        {
                            AtrybutWymiaru atrybut = aw;

                            licznikAtrybutow++;

                            //ma uprawnienia!
                            AtrybutWymiaru atrybutLisc = atrybut.Leaf;
                            if (UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru.ContainsKey(atrybut.Leaf.NazwaSQL))
                            {
                                UPDATE.AppendFormat(@"and _UPR" + licznikAtrybutow + "._uprawnienia_grupa_id = {0} ", AU.Grupa.Id);
                                UPDATE.AppendFormat(@"and _UPR" + licznikAtrybutow + "._uprawnienia_atrybutWymiaru_id = {0} ", UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru[atrybut.Leaf.NazwaSQL]);
                            }
                            else
                            {
                                return ZMIARA_ZwrocBlad(Lang.GetMsg("WSystemieUprawnienNieZnalezionoAtrybutuWymiaru", atrybut.Leaf.Nazwa));
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds an INSERT ... SELECT that adds one _dane row: the measure value, one id for each
        /// leaf in identyfikatoryLisci and, when the model uses them, the version and the
        /// business-model id. It returns null on success or an error object. As a side effect it
        /// copies the leaf ids of the attributes listed in ListaAtrybutyWymiarowWWersjonowaniuMiar
        /// into identyfikatoryAtrybutowPowiazanych.
        /// </summary>
        private object UtworzZapytanieINSERT(ZrodloModel mz, PozycjaBuforaModel daneModelu, object miara, AtrybutWymiaru[] atrybutyWymiarow, object[] wymiary, object[] wartosci, AutentykacjaUzytkownik AU, UprawnieniaGrup UPRAWNIENIA, List<AtrybutWymiaru> listaAtrybutow, object wartoscZapisywana, Dictionary<string, int> identyfikatoryLisci, Dictionary<string, int> identyfikatoryAtrybutowPowiazanych, object identyfikatorObiektuModelu, out StringBuilder INSERT)
        {
            INSERT = new StringBuilder();

            if (mz.SerwerDanych is SerwerDanychMsAccess)
            {
                StringBuilder FROM = new StringBuilder();
                StringBuilder WHERE = new StringBuilder();

                // With permission control, the SELECT reads from one permission alias per
                // attribute, and WHERE pins each alias to the user's group, the attribute and the
                // leaf value being written. If any alias finds no matching row, the SELECT returns
                // nothing and no row is inserted. Without permission control, FROM and WHERE stay
                // empty.
                if (daneModelu.PosiadaKontroleUprawnien)
                {
                    WHERE.Append(" where 1=1 ");

                    int licznikAtrybutow = 0;
                    foreach (AtrybutWymiaru aw in listaAtrybutow)
                    {
                        AtrybutWymiaru atrybut = aw;

                        licznikAtrybutow++;

                        AtrybutWymiaru atrybutLisc = atrybut.Leaf;
                        // The first alias opens the FROM list. Each later alias wraps the previous
                        // ones in Access parentheses and is joined only by an id inequality, so
                        // all real matching happens in WHERE.
                        if (licznikAtrybutow == 1)
                            FROM.Append(" ([_uprawnienia_do_atrybutowWymiarow] as [_UPR" + licznikAtrybutow + "]) ");
                        else
                        {
                            FROM.Insert(0, " ([_uprawnienia_do_atrybutowWymiarow] as [_UPR" + licznikAtrybutow + "] INNER JOIN ");
                            FROM.AppendFormat(@" ON [_UPR" + licznikAtrybutow + "].id <> [_UPR" + (licznikAtrybutow - 1) + "].id) ");
                        }

                        // An attribute missing from the permission map aborts the write with an
                        // error.
                        if (UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru.ContainsKey(atrybut.Leaf.NazwaSQL))
                        {
                            WHERE.AppendFormat("and [_UPR" + licznikAtrybutow + "].[_uprawnienia_grupa_id] = {0} ", AU.Grupa.Id);
                            WHERE.AppendFormat("and [_UPR" + licznikAtrybutow + "].[_uprawnienia_atrybutWymiaru_id] = {0} ", UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru[atrybut.Leaf.NazwaSQL]);
                            // identyfikatoryLisci must hold the leaf of every attribute in
                            // listaAtrybutow, or this dictionary lookup throws
                            // KeyNotFoundException.
                            WHERE.AppendFormat("and [_UPR" + licznikAtrybutow + "].[_wartosc_id] = {0} ", identyfikatoryLisci[atrybut.Leaf.NazwaSQL]);
                        }
                        else
                            return ZMIARA_ZwrocBlad(Lang.GetMsg("WSystemieUprawnienNieZnalezionoAtrybutuWymiaru", atrybut.Leaf.Nazwa));
                    }
                    // The from keyword is added only now because the loop kept inserting at
                    // position 0.
                    FROM.Insert(0, " from ");
                }

                INSERT.AppendFormat(@"INSERT INTO [_dane] ([{0}]", MireMex.Model.Model.KonwertujNaNazweSQL(miara.ToString()));

                // The column list here and the value list below both enumerate
                // identyfikatoryLisci.Keys with no change to the dictionary in between. They come
                // out in the same order, so each id lands in its own _<leaf>_id column.
                foreach (string NazwaSQL in identyfikatoryLisci.Keys)
                    INSERT.Append(@",[_" + NazwaSQL + "_id]");

                if (daneModelu.PosiadaWersjonowanieMiar)
                    INSERT.Append(@",[_wersja],[_wersja_aktualna]");

                if (!daneModelu.ModelBiznesowyNiewykorzystany)
                    INSERT.Append(@",[_model_id]");

                INSERT.Append(@") ");

                INSERT.Append(@"SELECT ");

                // The measure value comes first, matching the measure column that opens the column
                // list.
                INSERT.Append(KonwertujWartoscWzgledemTypu(TypWartosci.twLiczbaZmiennoprzecinkowa, wartoscZapisywana.ToString()));

                foreach (string NazwaSQL in identyfikatoryLisci.Keys)
                {
                    // Dictionary.Add throws if the key already exists, so
                    // identyfikatoryAtrybutowPowiazanych must not already hold these leaf names
                    // when the method is called.
                    if (daneModelu.ListaAtrybutyWymiarowWWersjonowaniuMiar.Contains(NazwaSQL))
                        identyfikatoryAtrybutowPowiazanych.Add(NazwaSQL, identyfikatoryLisci[NazwaSQL]);

                    INSERT.Append(@"," + identyfikatoryLisci[NazwaSQL].ToString());
                }

                if (daneModelu.PosiadaWersjonowanieMiar)
                {
                    string wersja = null;
                    // If several pairs name wersja, the last one is used.
                    for (int i = 0; (i < 30 && wymiary[i] != Missing.Value && wartosci[i] != Missing.Value); i++)
                        if (atrybutyWymiarow[i].NazwaSQL == "wersja")
                            wersja = MireMex.ModulStartowy.Connector.PodajWartoscParametru(wartosci[i]);

                    // Without an explicit version the row is inserted as version 1 and marked as
                    // current; 1 is its stored number in every numbering, so it is not converted.
                    if (wersja == null)
                        wersja = "1";
                    else if (daneModelu.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                        wersja = Lib.Conv.ToString(MireMex.Model.Model.OdczytajNumerWersji(wersja, daneModelu.RodzajWersjonowaniaMiar, daneModelu.RodzajNumerowaniaWersjonowaniaMiar));
                    
                    // _wersja_aktualna is always written as 1, so the new row becomes the current
                    // version.
                    INSERT.Append(@"," + KonwertujWartoscWzgledemTypu(TypWartosci.twLiczbaZmiennoprzecinkowa, wersja) + ",1");
                }

                // When the model uses the business-model dimension, identyfikatorObiektuModelu
                // must be non-null, because ToString is called on it.
                if (!daneModelu.ModelBiznesowyNiewykorzystany)
                    INSERT.Append(@"," + identyfikatorObiektuModelu.ToString());
                              
                // FROM and WHERE follow the SELECT list; both are empty when permission control is
                // off.
                INSERT.Append(FROM.ToString());
                INSERT.Append(WHERE.ToString());
            }
            else
            {
                // Builds the same statement as the Access branch; only the FROM differs, chaining
                // flat inner joins instead of nested parentheses. Unlike the UPDATE, the table
                // names here carry no database prefix.
                StringBuilder FROM = new StringBuilder();
                StringBuilder WHERE = new StringBuilder();

                if (daneModelu.PosiadaKontroleUprawnien)
                {
                    WHERE.Append(" where 1=1 ");

                    int licznikAtrybutow = 0;
                    foreach (AtrybutWymiaru aw in listaAtrybutow)
                    {
                        AtrybutWymiaru atrybut = aw;

                        licznikAtrybutow++;

                        AtrybutWymiaru atrybutLisc = atrybut.Leaf;
                        if (licznikAtrybutow == 1)
                            FROM.Append(" [_uprawnienia_do_atrybutowWymiarow] as [_UPR" + licznikAtrybutow + "] ");
                        else
                            FROM.AppendFormat(" inner join [_uprawnienia_do_atrybutowWymiarow] as [_UPR" + licznikAtrybutow + "] on [_UPR" + licznikAtrybutow + "].id <> [_UPR" + (licznikAtrybutow - 1) + "].id ");

                        if (UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru.ContainsKey(atrybut.Leaf.NazwaSQL))
                        {
                            WHERE.AppendFormat("and [_UPR" + licznikAtrybutow + "].[_uprawnienia_grupa_id] = {0} ", AU.Grupa.Id);
                            WHERE.AppendFormat("and [_UPR" + licznikAtrybutow + "].[_uprawnienia_atrybutWymiaru_id] = {0} ", UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru[atrybut.Leaf.NazwaSQL]);
                            // Same precondition as in the Access branch: the leaf of each
                            // attribute in listaAtrybutow must have an id in identyfikatoryLisci.
                            WHERE.AppendFormat("and [_UPR" + licznikAtrybutow + "].[_wartosc_id] = {0} ", identyfikatoryLisci[atrybut.Leaf.NazwaSQL]);
                        }
                        else
                            return ZMIARA_ZwrocBlad(Lang.GetMsg("WSystemieUprawnienNieZnalezionoAtrybutuWymiaru", atrybut.Leaf.Nazwa));
                    }
                    FROM.Insert(0, " from ");
                }

                INSERT.AppendFormat(@"INSERT INTO [_dane] ([{0}]", MireMex.Model.Model.KonwertujNaNazweSQL(miara.ToString()));

                foreach (string NazwaSQL in identyfikatoryLisci.Keys)
                    INSERT.Append(@",[_" + NazwaSQL + "_id]");

                if (daneModelu.PosiadaWersjonowanieMiar)
                    INSERT.Append(@",[_wersja],[_wersja_aktualna]");

                if (!daneModelu.ModelBiznesowyNiewykorzystany)
                    INSERT.Append(@",[_model_id]");

                INSERT.Append(@") ");

                INSERT.Append(@"SELECT ");

                INSERT.Append(KonwertujWartoscWzgledemTypu(TypWartosci.twLiczbaZmiennoprzecinkowa, wartoscZapisywana.ToString()));

                foreach (string NazwaSQL in identyfikatoryLisci.Keys)
                {
                    if (daneModelu.ListaAtrybutyWymiarowWWersjonowaniuMiar.Contains(NazwaSQL))
                        identyfikatoryAtrybutowPowiazanych.Add(NazwaSQL, identyfikatoryLisci[NazwaSQL]);

                    INSERT.Append(@"," + identyfikatoryLisci[NazwaSQL].ToString());
                }

                if (daneModelu.PosiadaWersjonowanieMiar)
                {
                    string wersja = null;
                    for (int i = 0; (i < 30 && wymiary[i] != Missing.Value && wartosci[i] != Missing.Value); i++)
                        if (atrybutyWymiarow[i].NazwaSQL == "wersja")
                            wersja = MireMex.ModulStartowy.Connector.PodajWartoscParametru(wartosci[i]);

                    if (wersja == null)
                        wersja = "1";
                    else if (daneModelu.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                        wersja = Lib.Conv.ToString(MireMex.Model.Model.OdczytajNumerWersji(wersja, daneModelu.RodzajWersjonowaniaMiar, daneModelu.RodzajNumerowaniaWersjonowaniaMiar));

                    INSERT.Append(@"," + KonwertujWartoscWzgledemTypu(TypWartosci.twLiczbaZmiennoprzecinkowa, wersja) + ",1");
                }

                if (!daneModelu.ModelBiznesowyNiewykorzystany)
                    INSERT.Append(@"," + identyfikatorObiektuModelu.ToString());

                INSERT.Append(FROM.ToString());
                INSERT.Append(WHERE.ToString());
            }

            return null;
        }

        /// <summary>
        /// Expands each slot whose name and value both contain '|' into consecutive slots, one per
        /// part, and shifts the later pairs right in place. For example, slot 0 "A|B"/"x|y"
        /// followed by slot 1 "C"/"z" becomes A/x, B/y, C/z in slots 0 to 2. Pairs pushed past
        /// index 29 are dropped. Unequal part counts set error and return, keeping any earlier
        /// expansions.
        /// </summary>
        private void RozbijHierarchie(object[] wymiary, object[] wartosci, out object error)
        {
            error = null;
            int FastForward = 0;
            // Unlike the query builders, this loop visits all 30 slots and skips Missing ones
            // instead of stopping at the first.
            for (int i = 0; i < 30; i++)
            {
                if (wymiary[i] != Missing.Value && wartosci[i] != Missing.Value)
                {
                    string nazwaWymiaru;
                    string nazwaWymHier;

                    // COM objects are read through Connector.PodajWartoscParametru; any other
                    // argument is turned into text with ToString.
                    if (wymiary[i].GetType().Name == "__ComObject")
                        nazwaWymHier = MireMex.ModulStartowy.Connector.PodajWartoscParametru(wymiary[i]);
                    else
                        nazwaWymHier = wymiary[i].ToString();

                    if (wartosci[i].GetType().Name == "__ComObject")
                        nazwaWymiaru = MireMex.ModulStartowy.Connector.PodajWartoscParametru(wartosci[i]);
                    else
                        nazwaWymiaru = wartosci[i].ToString();

                    string[] nazwy = nazwaWymHier.Split('|');
                    string[] wartosc = nazwaWymiaru.Split('|');
                    // A slot where only one side contains '|', or neither side does, is left
                    // unchanged.
                    if (nazwy.Length > 1 && wartosc.Length > 1)
                    {
                        if (nazwy.Length != wartosc.Length)
                        {
                            error = ZMIARA_ZwrocBlad(Lang.GetMsg("IloscSkladnikowHierarchiiNieZgadzaSieZIlosciaSkladnikowWartosci", wymiary[i].ToString(),wartosci[i].ToString()));
                            return;
                        }
                        // Copies from the end backwards so that no slot is overwritten before it
                        // has been moved. Starting at 30 - n makes the highest target, o + n - 1,
                        // index 29. With n = 3 and i = 2, slots 3 to 27 move to slots 5 to 29.
                        for (int o = (30 - nazwy.Length); (o > i); o--)
                        {
                            wymiary[o + nazwy.Length - 1] = wymiary[o];
                            wartosci[o + nazwy.Length - 1] = wartosci[o];
                        }

                        for (int o = 0; o < nazwy.Length; o++)
                        {
                            wymiary[i + o] = nazwy[o];
                            wartosci[i + o] = wartosc[o];
                            FastForward++;
                        }
                        // Skips the parts just written: i moves to i + n - 1, and the loop's i++
                        // then lands on the first shifted pair.
                        i = i + FastForward-1;
                        FastForward = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the Id of the named business-model object as text; a name missing from the
        /// dictionary makes the lookup throw KeyNotFoundException.
        /// </summary>
        private string ZbierzIdentyfikatoryGaleziModeluBiznesowego(Dictionary<string, PozycjaBuforaModel.ObiektModeluBiznesowego> obiekty, string nazwaObiektu)
        {
            return obiekty[nazwaObiektu].Id.ToString();
        }

        /// <summary>
        /// Shapes an error result according to the configured Zaawansowane_informacjaOBledzie
        /// setting: the message text, the literal "#ARG!" or 0.0. Any unlisted setting falls back
        /// to the message text. The query builders pass this value through unchanged, so any
        /// non-null result from them is an error.
        /// </summary>
        private object ZMIARA_ZwrocBlad(string opisBledu)
        {
            switch (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_informacjaOBledzie)
            {
                case ConstsClass.RodzajInformacjiOBledzie.OpisBledu:
                    return opisBledu;
                case ConstsClass.RodzajInformacjiOBledzie.Arg:
                    return "#ARG!";
                case ConstsClass.RodzajInformacjiOBledzie.Zero:
                    return 0.0;
                default:
                    return opisBledu;
            }
        }

        /// <summary>
        /// Returns the FunkcjaNiedostepna message when the licence lacks the ZMIARA feature.
        /// Otherwise it puts wartosc into the first w slot that is Missing.Value and calls ZMIARA
        /// with those slots and the original o arguments. With w1 and w2 given, wartosc travels as
        /// the third w argument. If all 30 w slots are filled, wartosc is not passed on.
        /// </summary>
        public object ZMIARA_ZAPIS(Object wartosc, Object zrodlo, Object miara, Object model_biznesowy, [Optional]Object w1, [Optional]Object o1, [Optional]Object w2, [Optional]Object o2, [Optional]Object w3, [Optional]Object o3, [Optional]Object w4, [Optional]Object o4, [Optional]Object w5, [Optional]Object o5, [Optional]Object w6, [Optional]Object o6, [Optional]Object w7, [Optional]Object o7, [Optional]Object w8, [Optional]Object o8, [Optional]Object w9, [Optional]Object o9, [Optional]Object w10, [Optional]Object o10, [Optional]Object w11, [Optional]Object o11, [Optional]Object w12, [Optional]Object o12, [Optional]Object w13, [Optional]Object o13, [Optional]Object w14, [Optional]Object o14, [Optional]Object w15, [Optional]Object o15, [Optional]Object w16, [Optional]Object o16, [Optional]Object w17, [Optional]Object o17, [Optional]Object w18, [Optional]Object o18, [Optional]Object w19, [Optional]Object o19, [Optional]Object w20, [Optional]Object o20, [Optional]Object w21, [Optional]Object o21, [Optional]Object w22, [Optional]Object o22, [Optional]Object w23, [Optional]Object o23, [Optional]Object w24, [Optional]Object o24, [Optional]Object w25, [Optional]Object o25, [Optional]Object w26, [Optional]Object o26, [Optional]Object w27, [Optional]Object o27, [Optional]Object w28, [Optional]Object o28, [Optional]Object w29, [Optional]Object o29, [Optional]Object w30, [Optional]Object o30)
        {
            if (!Licencja.MenadzerLicencji.Instance.Licencja.FeatureFunkcjaZMIARA)
                return Lang.GetMsg("FunkcjaNiedostepna");

            Object[] wymiary = new Object[] { w1, w2, w3, w4, w5, w6, w7, w8, w9, w10, w11, w12, w13, w14, w15, w16, w17, w18, w19, w20, w21, w22, w23, w24, w25, w26, w27, w28, w29, w30 };

            for (int i = 0; i < wymiary.Length; i++)
                if (wymiary[i] == System.Reflection.Missing.Value)
                {
                    wymiary[i] = wartosc;
                    break;
                }

            return ZMIARA(zrodlo, miara, model_biznesowy, wymiary[0], o1, wymiary[1], o2, wymiary[2], o3, wymiary[3], o4, wymiary[4], o5, wymiary[5], o6, wymiary[6], o7, wymiary[7], o8, wymiary[8], o9, wymiary[9], o10, wymiary[10], o11, wymiary[11], o12, wymiary[12], o13, wymiary[13], o14, wymiary[14], o15, wymiary[15], o16, wymiary[16], o17, wymiary[17], o18, wymiary[18], o19, wymiary[19], o20, wymiary[20], o21, wymiary[21], o22, wymiary[22], o23, wymiary[23], o24, wymiary[24], o25, wymiary[25], o26, wymiary[26], o27, wymiary[27], o28, wymiary[28], o29, wymiary[29], o30);
        }

        /// <summary>
        /// Turns a value into the SQL literal that the query builders splice into statement text,
        /// choosing the format by typWartosci.
        /// </summary>
        public string KonwertujWartoscWzgledemTypu(TypWartosci typWartosci, object wartosc)
        {
            switch (typWartosci)
            {
                case TypWartosci.twLiczba:
                case TypWartosci.twLiczbaZmiennoprzecinkowa:
                    {
                        if (wartosc == null)
                            return "0";
                        // Commas become dots before parsing, so "12,5" yields 12.5. A string that
                        // still does not parse as an invariant-culture float, such as "abc",
                        // yields the SQL keyword null instead of an error.
                        string liczba = Lib.Conv.ToString(wartosc).Replace(",", ".");
                        double sprawdzenie;
                        return double.TryParse(liczba, NumberStyles.Float, CultureInfo.InvariantCulture, out sprawdzenie) ? liczba : "null";
                    }
                case TypWartosci.twMoneta:
                    {
                        // The value is rounded to two decimals before formatting, and any comma in
                        // the result becomes a dot. Math.Round rounds midpoints to even by
                        // default, so 3.14159 gives 3.14 and 0.125 gives 0.12.
                        return wartosc == null ? "0" : Lib.Conv.ToString(Math.Round(Lib.Conv.ToDouble(wartosc), 2)).Replace(",", ".");
                    }
                case TypWartosci.twTekst:
                    {
                        // Apostrophes are doubled inside the quotes, so it's becomes 'it''s'.
                        return "'" + Lib.Conv.ToString(wartosc).Replace("'", "''") + "'";
                    }
                default:
                    // Any type not listed above is written as SQL null.
                    return "null";
            }
        }
    }
}
