/*
 * Builds two SQL statements over a model's _dane fact table that share one FROM and WHERE: one
 * sums a chosen measure column, the other counts the matching rows. Dimension attribute tables are
 * joined leaf-first and then up their parent chain. Requested attribute values become filter
 * clauses, and permission tables are joined and restricted when the model has permission control.
 * An MS Access server gets bracketed, nested joins built from both ends of the buffer, while other
 * servers get a flat, database-qualified join list.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Reflection;

using Lib;
using MireMex.Model;
using MireMex.Model.Zrodla;
using MireMex.Model.Struktura;
using MireMex.Ixdavel.Bufor;
using MireMex.Model.Struktura.Uprawnienia.Menadzer;
using MireMex.Model.Serwery;

namespace Ixdavel
{
	public partial class BI
	{
		/// <summary>
		/// Returns null when both statements are complete, or the object from ZMIARA_ZwrocBlad when
		/// a permission lookup fails. wymiary, wartosci and atrybutyWymiarow are read in step by
		/// index, so each must hold enough entries for the filter loop.
		/// </summary>
		private Object UtworzZapytanieSELECT(ZrodloModel mz, PozycjaBuforaModel daneModelu, Object miara,
			AtrybutWymiaru[] atrybutyWymiarow, Object[] wymiary, Object[] wartosci, AutentykacjaUzytkownik AU, UprawnieniaGrup UPRAWNIENIA,
			List<AtrybutWymiaru> listaAtrybutow, Object model_biznesowy, out StringBuilder SELECT, out StringBuilder SELECT_COUNT)
		{
			// Both builders are created before any branch, so the out parameters are set even on
			// an early error return; they then hold a partly built statement.
			SELECT = new StringBuilder();
			SELECT_COUNT = new StringBuilder();

			if (mz.SerwerDanych is SerwerDanychMsAccess)
			{
				// The Access branch never joins shared-dimension tables. It filters _dane by the
				// ID lists in this dictionary instead, keyed by the leaf attribute's NazwaSQL.
				Dictionary<string, string> DODANE_IDENTYFIKATORY_WMIARACH =
					ZgromadzIDyWymiarowWspolnychDlaMsAccess(mz, atrybutyWymiarow, wymiary, wartosci, listaAtrybutow);

				// Access needs each join wrapped in parentheses, so the FROM clause grows outward
				// from this core. Each join inserts its "(table INNER JOIN" opener at position 0
				// and appends its matching "ON ...)" at the end. Example, for an unshared leaf
				// region without permissions: " ([region] INNER JOIN  ([_dane])  ON [region].[id]
				// = [_dane].[_region_id]) ".
				SELECT.Append(" ([_dane]) ");
				SELECT_COUNT.Append(" ([_dane]) ");

				// i numbers the attributes by their position in listaAtrybutow, starting at 1. The
				// same numbering is rebuilt in the next loop and in the permission WHERE loop, so
				// each _UPR alias joined here is the one restricted later.
				int i = 0;
				if (daneModelu.PosiadaKontroleUprawnien)
					foreach (AtrybutWymiaru atrybutWymiaru in listaAtrybutow)
					{
						AtrybutWymiaru atrybutWymiaruKrotki = atrybutWymiaru;
						i++;
						if (atrybutWymiaruKrotki.Wymiar.Wspolny)
						{
							AtrybutWymiaru atrybutWymiaru2 = atrybutWymiaruKrotki.Leaf;
							// Shared dimensions get only a permission join, keyed directly on the
							// _dane ID column, because their tables are not joined in this branch.
							SELECT.Insert(0, "([_uprawnienia_do_atrybutowWymiarow] as [_UPR" + i + "] INNER JOIN ");
							SELECT.AppendFormat(" ON [_UPR" + i + "].[_wartosc_id] = [_dane].[_{0}_id]) ", atrybutWymiaru2.NazwaSQL);

							SELECT_COUNT.Insert(0, " ([_uprawnienia_do_atrybutowWymiarow] as [_UPR" + i + "] INNER JOIN ");
							SELECT_COUNT.AppendFormat(" ON [_UPR" + i + "].[_wartosc_id] = [_dane].[_{0}_id]) ", atrybutWymiaru2.NazwaSQL);
						}
					}

				// Shared attributes skipped by this loop still advance i, so unshared ones keep
				// the same _UPR numbers that the WHERE loop uses.
				i = 0;
				foreach (AtrybutWymiaru atrybutWymiaru in listaAtrybutow)
				{
					AtrybutWymiaru atrybutWymiaruKrotki = atrybutWymiaru;

					i++;
					if (!atrybutWymiaruKrotki.Wymiar.Wspolny)
					{
						AtrybutWymiaru atrybutWymiaru2 = atrybutWymiaruKrotki.Leaf;
						// Openers and closers nest last-in-first-out. The permission opener
						// inserted after this one becomes the outer join, so its ON clause must be
						// appended after the leaf's ON clause.
						SELECT.Insert(0, " ([" + atrybutWymiaru2.NazwaSQL + "] INNER JOIN ");
						SELECT_COUNT.Insert(0, " ([" + atrybutWymiaru2.NazwaSQL + "] INNER JOIN ");

						if (daneModelu.PosiadaKontroleUprawnien)
						{
							SELECT.Insert(0, "([_uprawnienia_do_atrybutowWymiarow] as [_UPR" + i + "] INNER JOIN ");
							SELECT_COUNT.Insert(0, " ([_uprawnienia_do_atrybutowWymiarow] as [_UPR" + i + "] INNER JOIN ");
						}

						SELECT.AppendFormat(" ON [{0}].[id] = [_dane].[_{0}_id]) ", atrybutWymiaru2.NazwaSQL);
						SELECT_COUNT.AppendFormat(" ON [{0}].[id] = [_dane].[_{0}_id]) ", atrybutWymiaru2.NazwaSQL);

						if (daneModelu.PosiadaKontroleUprawnien)
						{
							// Unlike the shared case, the permission rows are tied to the leaf
							// table's id rather than to _dane.
							SELECT.AppendFormat(" ON [_UPR" + i + "].[_wartosc_id] = [{0}].[id]) ", atrybutWymiaru2.NazwaSQL);
							SELECT_COUNT.AppendFormat(" ON [_UPR" + i + "].[_wartosc_id] = [{0}].[id]) ", atrybutWymiaru2.NazwaSQL);
						}

						// Walks from the leaf up through each AtrybutNadrzedny, wrapping the
						// expression in a join of the parent on the child's _{parent}_id column.
						// The walk stops at the attribute whose AtrybutNadrzedny is null.
						for (; atrybutWymiaru2.AtrybutNadrzedny != null; atrybutWymiaru2 = atrybutWymiaru2.AtrybutNadrzedny)
						{
							SELECT.Insert(0, " ([" + atrybutWymiaru2.AtrybutNadrzedny.NazwaSQL + "] INNER JOIN ");
							SELECT_COUNT.Insert(0, " ([" + atrybutWymiaru2.AtrybutNadrzedny.NazwaSQL + "] INNER JOIN ");

							SELECT.AppendFormat(" ON [{0}].[id] = [{1}].[_{0}_id]) ",
								atrybutWymiaru2.AtrybutNadrzedny.NazwaSQL, atrybutWymiaru2.NazwaSQL);
							SELECT_COUNT.AppendFormat(" ON [{0}].[id] = [{1}].[_{0}_id]) ",
								atrybutWymiaru2.AtrybutNadrzedny.NazwaSQL, atrybutWymiaru2.NazwaSQL);
						}
					}
				}

				// This is inserted last so that SELECT comes before every join opener. The
				// measure's column name is looked up in ListaMiar under the lower-cased measure
				// name.
				SELECT.Insert(0, "SELECT sum([_dane].[" + daneModelu.ListaMiar[miara.ToString().ToLower()] + "]) FROM ");
				SELECT_COUNT.Insert(0, "SELECT count(*) FROM ");

				// WHERE 1 = 1 lets every later filter start with "and" whether or not there is a
				// business-model restriction. A null, empty or whitespace-only model means no
				// restriction.
				if (daneModelu.ModelBiznesowyNiewykorzystany || model_biznesowy == null ||
					(model_biznesowy.ToString().Trim() == ""))
				{
					SELECT.Append(" WHERE 1 = 1 ");
					SELECT_COUNT.Append(" WHERE 1 = 1 ");
				}
				else
				{
					string model_biznesowy_KRACA = ZbierzIdentyfikatoryGaleziModeluBiznesowego(
						daneModelu.ListaObiektowModeluBiznesowego, model_biznesowy.ToString());

					SELECT.AppendFormat(" WHERE [_dane].[_model_id] in ({0}) ",
						daneModelu.ListaObiektowModeluBiznesowego[model_biznesowy.ToString()].Id);
					SELECT_COUNT.AppendFormat(" WHERE [_dane].[_model_id] in ({0}) ",
						daneModelu.ListaObiektowModeluBiznesowego[model_biznesowy.ToString()].Id);
				}

				List<string> ZmapujAtrybuty = new List<string>();
				bool atrybut_wersja_pusty = false;
				// Pairs are read until 30 entries or the first Missing.Value in either wymiary or
				// wartosci. wymiary only ends the loop; the attribute to filter comes from
				// atrybutyWymiarow at the same index.
				for (i = 0; (i < 30) && (wymiary[i] != Missing.Value) && (wartosci[i] != Missing.Value); i++)
				{
					string WARTOSC = MireMex.ModulStartowy.Connector.PodajWartoscParametru(wartosci[i]);

					// The version attribute filters _dane._wersja directly and sets the flag that
					// suppresses the current-version filter below.
					if (atrybutyWymiarow[i].NazwaSQL == "wersja")
					{
						atrybut_wersja_pusty = true;

						// Under global versioning, OdczytajNumerWersji converts the given value
						// into a version number before the numeric comparison.
						if (daneModelu.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
							WARTOSC = Conv.ToString(MireMex.Model.Model.OdczytajNumerWersji(WARTOSC, daneModelu.RodzajWersjonowaniaMiar, daneModelu.RodzajNumerowaniaWersjonowaniaMiar));

						SELECT.AppendFormat("and [_dane].[_wersja] = {0} ",
							KonwertujWartoscWzgledemTypu(TypWartosci.twLiczba, WARTOSC));
						SELECT_COUNT.AppendFormat("and [_dane].[_wersja] = {0} ",
							KonwertujWartoscWzgledemTypu(TypWartosci.twLiczba, WARTOSC));
					}
					else
					{
						if (atrybutyWymiarow[i].Wymiar.Wspolny)
						{
							// ZmapujAtrybuty keeps one IN clause per shared leaf, so several
							// requested attributes of the same shared dimension add the leaf's ID
							// list only once.
							if (!ZmapujAtrybuty.Contains(atrybutyWymiarow[i].Leaf.NazwaSQL))
							{
								SELECT.AppendFormat("and [_dane].[_{0}_id] in ({1}) ",
								atrybutyWymiarow[i].Leaf.NazwaSQL, DODANE_IDENTYFIKATORY_WMIARACH[atrybutyWymiarow[i].Leaf.NazwaSQL]);
								SELECT_COUNT.AppendFormat("and [_dane].[_{0}_id] in ({1}) ",
								atrybutyWymiarow[i].Leaf.NazwaSQL, DODANE_IDENTYFIKATORY_WMIARACH[atrybutyWymiarow[i].Leaf.NazwaSQL]);
								ZmapujAtrybuty.Add(atrybutyWymiarow[i].Leaf.NazwaSQL);
							}
						}
						else
						{
							// The filter compares the attribute table's wartosc column, which
							// depends on that table having been joined above as the leaf or one of
							// its parents.
							SELECT.AppendFormat("and [{0}].[wartosc] = {1} ", atrybutyWymiarow[i].NazwaSQL,
								KonwertujWartoscWzgledemTypu(atrybutyWymiarow[i].TypWartosci, WARTOSC));
							SELECT_COUNT.AppendFormat("and [{0}].[wartosc] = {1} ", atrybutyWymiarow[i].NazwaSQL,
								KonwertujWartoscWzgledemTypu(atrybutyWymiarow[i].TypWartosci, WARTOSC));
						}
					}
				}

				// Without an explicit version filter, a versioned model keeps only rows whose
				// _wersja_aktualna is nonzero.
				if (!atrybut_wersja_pusty && daneModelu.PosiadaWersjonowanieMiar)
				{
					SELECT.AppendFormat("and [_dane].[_wersja_aktualna] <> 0");
					SELECT_COUNT.AppendFormat("and [_dane].[_wersja_aktualna] <> 0");
				}

				// Each attribute's _UPRi alias is bound to the user's group and to that
				// attribute's permission ID. If an attribute is missing from
				// IdentyfikatoryAtrybutowWymiaru, the build stops with a localized error naming
				// it.
				if (daneModelu.PosiadaKontroleUprawnien)
				{
					i = 0;
					foreach (AtrybutWymiaru atrybutWymiaru in listaAtrybutow)
					{
						AtrybutWymiaru atrybutWymiaruKrotki = atrybutWymiaru;
						i++;
						AtrybutWymiaru atrybutWymiaru2 = atrybutWymiaruKrotki.Leaf;

						if (UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru.ContainsKey(atrybutWymiaru2.NazwaSQL))
						{
							SELECT.AppendFormat("and [_UPR{0}].[_uprawnienia_grupa_id] = {1} ", i, AU.Grupa.Id);
							SELECT.AppendFormat("and [_UPR{0}].[_uprawnienia_atrybutWymiaru_id] = {1} ",
								i, UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru[atrybutWymiaru2.NazwaSQL]);

							SELECT_COUNT.AppendFormat("and [_UPR{0}].[_uprawnienia_grupa_id] = {1} ", i, AU.Grupa.Id);
							SELECT_COUNT.AppendFormat("and [_UPR{0}].[_uprawnienia_atrybutWymiaru_id] = {1} ",
								i, UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru[atrybutWymiaru2.NazwaSQL]);
						}
						else
							return ZMIARA_ZwrocBlad(Lang.GetMsg("WSystemieUprawnienNieZnalezionoAtrybutuWymiaru",
								atrybutWymiaru2.Nazwa));
					}
				}
			}
			else
			{
				// Outside Access, joins are appended in order after FROM. Model tables live in the
				// database _sz_ plus the model's NazwaSQL; shared-dimension tables live in the
				// MireMex database with a _ww_ prefix.
				SELECT.AppendFormat("select sum([_dane].[{0}]) from _sz_{1}.dbo._dane ",
					daneModelu.ListaMiar[miara.ToString().ToLower()], daneModelu.NazwaSQL);
				SELECT_COUNT.AppendFormat("select count(*) from _sz_{0}.dbo._dane ", daneModelu.NazwaSQL);

				int i = 0;
				foreach (AtrybutWymiaru atrybutWymiaru in listaAtrybutow)
				{
					AtrybutWymiaru atrybutWymiaruKrotki = atrybutWymiaru;
					i++;
					AtrybutWymiaru atrybutWymiaru2 = atrybutWymiaruKrotki.Leaf;

					// Example: model sprzedaz with unshared leaf produkt gives "inner join
					// _sz_sprzedaz.dbo.produkt on _dane._produkt_id = produkt.id". A shared leaf
					// klient gives "inner join MireMex.dbo._ww_klient on _dane._klient_id =
					// _ww_klient.id".
					SELECT.AppendFormat("inner join {0}.dbo.{1}{2} on _dane._{2}_id = {1}{2}.id ",
						atrybutWymiaruKrotki.Wymiar.Wspolny ? "MireMex" : "_sz_" + daneModelu.NazwaSQL,
						atrybutWymiaruKrotki.Wymiar.Wspolny ? "_ww_" : "", atrybutWymiaru2.NazwaSQL);
					SELECT_COUNT.AppendFormat("inner join {0}.dbo.{1}{2} on _dane._{2}_id = {1}{2}.id ",
						atrybutWymiaruKrotki.Wymiar.Wspolny ? "MireMex" : "_sz_" + daneModelu.NazwaSQL,
						atrybutWymiaruKrotki.Wymiar.Wspolny ? "_ww_" : "", atrybutWymiaru2.NazwaSQL);

					if (daneModelu.PosiadaKontroleUprawnien)
					{
						// The permission table is read from the model's own database even for
						// shared dimensions, and it is joined on the leaf's id.
						SELECT.AppendFormat("inner join _sz_{0}.dbo._uprawnienia_do_atrybutowWymiarow as _UPR{1} "
							+ "on _UPR{1}._wartosc_id = {2}{3}.id ", daneModelu.NazwaSQL, i,
							atrybutWymiaruKrotki.Wymiar.Wspolny ? "_ww_" : "", atrybutWymiaru2.NazwaSQL);
						SELECT_COUNT.AppendFormat("inner join _sz_{0}.dbo._uprawnienia_do_atrybutowWymiarow as _UPR{1} "
							+ "on _UPR{1}._wartosc_id = {2}{3}.id ", daneModelu.NazwaSQL, i,
							atrybutWymiaruKrotki.Wymiar.Wspolny ? "_ww_" : "", atrybutWymiaru2.NazwaSQL);
					}

					// This is the Access parent walk, flattened: each parent is joined on the
					// child's _{parent}_id column, in the database chosen for the dimension.
					for (; atrybutWymiaru2.AtrybutNadrzedny != null; atrybutWymiaru2 = atrybutWymiaru2.AtrybutNadrzedny)
					{
						SELECT.AppendFormat("inner join {0}.dbo.{1}{3} on {1}{2}._{3}_id = {1}{3}.id ",
							atrybutWymiaruKrotki.Wymiar.Wspolny ? "MireMex" : "_sz_" + daneModelu.NazwaSQL,
							atrybutWymiaruKrotki.Wymiar.Wspolny ? "_ww_" : "", atrybutWymiaru2.NazwaSQL, atrybutWymiaru2.AtrybutNadrzedny.NazwaSQL);
						SELECT_COUNT.AppendFormat("inner join {0}.dbo.{1}{3} on {1}{2}._{3}_id = {1}{3}.id ",
							atrybutWymiaruKrotki.Wymiar.Wspolny ? "MireMex" : "_sz_" + daneModelu.NazwaSQL,
							atrybutWymiaruKrotki.Wymiar.Wspolny ? "_ww_" : "", atrybutWymiaru2.NazwaSQL, atrybutWymiaru2.AtrybutNadrzedny.NazwaSQL);
					}
				}

				// The rule matches the Access branch, but here _model_id is left unqualified.
				if (daneModelu.ModelBiznesowyNiewykorzystany || model_biznesowy == null || (model_biznesowy.ToString().Trim() == ""))
				{
					SELECT.AppendFormat("WHERE 1 = 1 ");
					SELECT_COUNT.AppendFormat("WHERE 1 = 1 ");
				}
				else
				{
					SELECT.AppendFormat("WHERE _model_id in ({0}) ",
						daneModelu.ListaObiektowModeluBiznesowego[model_biznesowy.ToString()].Id);
					SELECT_COUNT.AppendFormat("WHERE _model_id in ({0}) ",
						daneModelu.ListaObiektowModeluBiznesowego[model_biznesowy.ToString()].Id);
				}

				bool atrybut_wersja_pusty = false;
				for (i = 0; (i < 30) && (wymiary[i] != Missing.Value) && (wartosci[i] != Missing.Value); i++)
				{
					string WARTOSC = MireMex.ModulStartowy.Connector.PodajWartoscParametru(wartosci[i]);

					if (atrybutyWymiarow[i].NazwaSQL == "wersja")
					{
						atrybut_wersja_pusty = true;

						if (daneModelu.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
							WARTOSC = Conv.ToString(MireMex.Model.Model.OdczytajNumerWersji(WARTOSC, daneModelu.RodzajWersjonowaniaMiar, daneModelu.RodzajNumerowaniaWersjonowaniaMiar));

						SELECT.AppendFormat("and [_dane].[_wersja] = {0} ",
							KonwertujWartoscWzgledemTypu(TypWartosci.twLiczba, WARTOSC));
						SELECT_COUNT.AppendFormat("and [_dane].[_wersja] = {0} ",
							KonwertujWartoscWzgledemTypu(TypWartosci.twLiczba, WARTOSC));
					}
					else
					{
						// Here shared and unshared attributes are both filtered on their wartosc
						// column, because shared tables are joined in this branch. The _ww_ prefix
						// matches their join name.
						SELECT.AppendFormat("and {0}{1}.wartosc = {2} ",
							atrybutyWymiarow[i].Wymiar.Wspolny ? "_ww_" : "", atrybutyWymiarow[i].NazwaSQL,
							KonwertujWartoscWzgledemTypu(atrybutyWymiarow[i].TypWartosci, WARTOSC));
						SELECT_COUNT.AppendFormat("and {0}{1}.wartosc = {2} ",
							atrybutyWymiarow[i].Wymiar.Wspolny ? "_ww_" : "", atrybutyWymiarow[i].NazwaSQL,
							KonwertujWartoscWzgledemTypu(atrybutyWymiarow[i].TypWartosci, WARTOSC));
					}
				}

				if (!atrybut_wersja_pusty && daneModelu.PosiadaWersjonowanieMiar)
				{
					SELECT.AppendFormat("and [_dane].[_wersja_aktualna] <> 0");
					SELECT_COUNT.AppendFormat("and [_dane].[_wersja_aktualna] <> 0");
				}

				// Every attribute got a _UPR alias in the join loop above, so the numbering here
				// lines up one to one.
				if (daneModelu.PosiadaKontroleUprawnien)
				{
					i = 0;
					foreach (AtrybutWymiaru atrybutWymiaru in listaAtrybutow)
					{
						AtrybutWymiaru atrybutWymiaruKrotki = atrybutWymiaru;
						i++;
						AtrybutWymiaru atrybutWymiaru2 = atrybutWymiaruKrotki.Leaf;

						if (UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru.ContainsKey(atrybutWymiaruKrotki.Leaf.NazwaSQL))
						{
							SELECT.AppendFormat("and _UPR{0}._uprawnienia_grupa_id = {1} ", i, AU.Grupa.Id);
							SELECT.AppendFormat("and _UPR{0}._uprawnienia_atrybutWymiaru_id = {1} ", i,
								UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru[atrybutWymiaruKrotki.Leaf.NazwaSQL]);

							SELECT_COUNT.AppendFormat("and _UPR{0}._uprawnienia_grupa_id = {1} ", i, AU.Grupa.Id);
							SELECT_COUNT.AppendFormat("and _UPR{0}._uprawnienia_atrybutWymiaru_id = {1} ", i,
								UPRAWNIENIA.IdentyfikatoryAtrybutowWymiaru[atrybutWymiaruKrotki.Leaf.NazwaSQL]);
						}
						else
							return ZMIARA_ZwrocBlad(Lang.GetMsg("WSystemieUprawnienNieZnalezionoAtrybutuWymiaru",
								atrybutWymiaruKrotki.Leaf.Nazwa));
					}
				}
			}

			// null tells the caller that SELECT and SELECT_COUNT are complete.
			return null;
		}
	}
}
