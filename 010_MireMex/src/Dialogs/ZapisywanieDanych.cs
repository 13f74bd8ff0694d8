/*
 * A Windows Forms dialog that writes values from mapped Excel cells into each mapped model's
 * database, with static helpers that validate and write the cells. The constructor collects the
 * workbooks to process for the active sheet, the active workbook or all open workbooks. The Shown
 * handler then walks each workbook's mappings and calls ZapiszDaneModelu once for every mapping
 * that has cells. ZapiszDaneModelu runs SprawdzPoprawnoscZaznaczonychKomorek, which checks each
 * cell's measure value, dimension values and version, attribute identifiers, permissions and
 * business model object, and sorts the cells into the accepted, rejected and warning lists of a
 * WynikZapisywaniaDanych. Only accepted cells are written, row by row, and marked in the workbook.
 * All work runs on the UI thread, and the collected results go to ZapisywanieDanychBledy when
 * confirmation is configured or anything failed.
 */
using ExcelConnector;
using Lib;
using Serwery;
using MireMex.Kontrolki;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.DaneSkoroszytu;
using MireMex.Model.Struktura;
using MireMex.Model.Struktura.Uprawnienia.Menadzer;
using MireMex.Model.Struktura.Wymiary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace MireMex.Dialogs
{
    /// <summary>
    /// The form keeps only per-run state: the workbooks to process, the optional sheet filter and
    /// the step counters. The validation and write helpers are static and take the label and
    /// progress bar as parameters, and each helper checks them for null before touching them.
    /// </summary>
    public class ZapisywanieDanych : System.Windows.Forms.Form
    {
        #region zmienne wewnętrzne

            /// <summary>
            /// _steps is the total shown in the step label and is computed in the Shown handler.
            /// _step is the 1-based current step, advanced once per workbook and once per mapping.
            /// </summary>
            private int _steps = 0;
            private int _step = 1;
            /// <summary>
            /// Maps each connector workbook object to its read data and the results collected for
            /// it. Dictionary.Add throws if the same workbook object is added twice.
            /// </summary>
            private readonly Dictionary<object, WlasciwosciSkoroszytu> _workbooks;
            /// <summary>
            /// Set only in the active-sheet mode. While it is null, the cell check and
            /// ZapiszDaneModelu take cells from every sheet.
            /// </summary>
            private readonly object _worksheet = null;
            private readonly bool _zapisywanieDanychMozliwe;

            /// <summary>
            /// False when the active workbook has no mappings, or, in the all-workbooks mode, when
            /// none has. By the time this is read, the constructor has already shown the matching
            /// error message.
            /// </summary>
            public bool ZapisywanieDanychMozliwe
            {
                get { return _zapisywanieDanychMozliwe; }
            }

        #endregion

        #region kontrolki

            private System.ComponentModel.IContainer components = null;
            private System.Windows.Forms.Panel panel1;
            private System.Windows.Forms.Label lNazwaSkoroszytu;
            private System.Windows.Forms.Label lNazwaSkoroszytuWartosc;
            private Line line1;
            private System.Windows.Forms.Label lKrok;
            private System.Windows.Forms.Label lPostepOperacjiEtykieta;
            private szProgressBar pbPostepOperacji;

        #endregion

        #region konstruktor

            /// <summary>
            /// Language manager for this dialog's texts. It is static so the static helpers can
            /// also format their error messages with it.
            /// </summary>
            public static readonly Lib.IManagerJezykow Lang = Lib.MenadzerJezykow.ForDialog(typeof(ZapisywanieDanych));

            /// <summary>
            /// Reads the mapping data of the workbooks chosen by the mode, reporting progress to a
            /// separate PostepOperacji because the form's own bar is not displayed yet. In both
            /// active-workbook modes the workbook is added even when it has no mappings, and only
            /// the flag is cleared. In the all-workbooks mode only workbooks with at least one
            /// mapping are added.
            /// </summary>
            public ZapisywanieDanych(RodzajZapisywaniaDanych rodzajZapisywaniaDanych)
            {
                InitializeComponent();
                // Runs after InitializeComponent, because the controls it translates exist only
                // from then on.
                Lib.MenadzerJezykow.Instance.ApplyForForm(this);
                var postepOperacji = new PostepOperacji();
                _zapisywanieDanychMozliwe = true;
                _worksheet = null;
                _workbooks = new Dictionary<object, WlasciwosciSkoroszytu>();
                object wb;
                DaneSkoroszytu daneSkoroszytu;

                switch(rodzajZapisywaniaDanych)
                {
                    case RodzajZapisywaniaDanych.ZapiszAktywnySkoroszyt:
                        wb = ModulStartowy.Connector.GetActiveWorkBook();
                        // This read passes false; the Shown handler reads the workbook again with
                        // true and the form's bar, and the mappings saved later come from that
                        // second read.
                        daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(wb, false, postepOperacji);
                        if (daneSkoroszytu.ListaMapowan.Count == 0)
                        {
                            // The error is shown straight from the constructor, before the form
                            // appears.
                            Komunikaty.ShowError(Lang.GetMsg("SkoroszytNieZmapowany"), null);
                            _zapisywanieDanychMozliwe = false;
                        }
                        this._workbooks.Add(wb, new WlasciwosciSkoroszytu(daneSkoroszytu));
                        break;
                    case RodzajZapisywaniaDanych.ZapiszAktywnyArkusz:
                        wb = ModulStartowy.Connector.GetActiveWorkBook();
                        daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(wb, false, postepOperacji);
                        if (daneSkoroszytu.ListaMapowan.Count == 0)
                        {
                            Komunikaty.ShowError(Lang.GetMsg("SkoroszytNieZmapowany"), null);
                            _zapisywanieDanychMozliwe = false;
                        }
                        this._workbooks.Add(wb, new WlasciwosciSkoroszytu(daneSkoroszytu));
                        // The active sheet is stored besides the workbook, so later only cells on
                        // that sheet are checked and written.
                        this._worksheet = ModulStartowy.Connector.GetActiveWorkSheet();
                        break;
                    case RodzajZapisywaniaDanych.ZapiszWszystkieOtwarteSkoroszyty:
                        // Local flag for this mode; it becomes true as soon as one open workbook
                        // has a mapping.
                        bool zapisywanieDanychMozliwe = false;
                        foreach (var skoroszyt in ModulStartowy.Connector.GetOpenedWorkBooks())
                        {
                            daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszyt, false, postepOperacji);
                            if (daneSkoroszytu.ListaMapowan.Count > 0)
                            {
                                zapisywanieDanychMozliwe = true;
                                this._workbooks.Add(skoroszyt, new WlasciwosciSkoroszytu(daneSkoroszytu));
                            }
                        }
                        // One message covers the whole run, not each unmapped workbook.
                        if (!zapisywanieDanychMozliwe)
                        {
                            Komunikaty.ShowError(Lang.GetMsg("ZadenSkoroszytNieZmapowany"), null);
                            _zapisywanieDanychMozliwe = false;
                        }
                        break;
                }
            }

        #endregion

        #region metody

            /// <summary>
            /// Sorts every mapped cell of one mapping into the result. An accepted cell goes to
            /// KomorkiPoprawne with its cell, a copy of its resolved dimension tree, the measure
            /// and the business model object id, ready for the write phase. Failing cells go to
            /// KomorkiNiepoprawne and conversion warnings to KomorkiOstrzezenia. The model's server
            /// must already be connected; ZapiszDaneModelu does this before the call. A failed
            /// authentication or permission load stops the whole mapping with a general error
            /// before any cell is read.
            /// </summary>
            public static void SprawdzPoprawnoscZaznaczonychKomorek(szProgressBar pbPostepOperacji, WynikZapisywaniaDanych wynik, object wb, object ws, ZmapowanyMireMex zsz, MireMex.Model.Model model)
            {
                // Stays null when the model has no permission control. It is read below only under
                // the same PosiadaKontroleUprawnien condition.
                MireMex.Model.Struktura.Uprawnienia.Menadzer.UprawnieniaGrupy uprawnieniaGrupy = null;
                if (model.PosiadaKontroleUprawnien)
                {
                    MireMex.Model.Struktura.Uprawnienia.Menadzer.AutentykacjaUzytkownik uzytkownik = MireMex.Model.Struktura.Uprawnienia.Menadzer.MenadzerAutentykacji.Instance.PobierzUzytkownika(model.SerwerDanych, model.NazwaSQLBazy);
                    if (uzytkownik == null)
                    {
                        wynik.ZapisZakonczonyPoprawnie = false;
                        wynik.OpisBleduOgolnego = ZapisywanieDanych.Lang.GetMsg("BladAutentykacjiUzytkownika", MireMex.Model.Struktura.Uprawnienia.Menadzer.MenadzerAutentykacji.Instance.LastError);
                        
                        return;
                    }
                    // Permissions are loaded for the user's group, looked up by the group's name.
                    uprawnieniaGrupy = MireMex.Model.Struktura.Uprawnienia.Menadzer.MenadzerUprawnien.Instance.PobierzUprawnienia(model.SerwerDanych, model.NazwaSQLBazy, uzytkownik.Grupa.Nazwa);
                    if (uprawnieniaGrupy == null)
                    {
                        wynik.ZapisZakonczonyPoprawnie = false;
                        wynik.OpisBleduOgolnego = ZapisywanieDanych.Lang.GetMsg("BladPobieraniaUprawnien");
                       
                        return;
                    }
                }

                // One flattened attribute tree per model dimension. This single list is reset and
                // refilled for every cell, which is why accepted cells store clones of its nodes.
                var drzewoAtrybutowWymiarow = new List<AtrybutWymiaruNode>();
                foreach (var wymiar in model.Wymiary) drzewoAtrybutowWymiarow.Add(wymiar.KonwertujNaPlaskieDrzewoAtrybutow());
                // With measure versioning, a synthetic version node is appended: no dimension,
                // number type, not limited to a list. The checks below recognise it by its
                // NazwaSQL "wersja".
                if (model.PosiadaWersjonowanieMiar) drzewoAtrybutowWymiarow.Add(new AtrybutWymiaruNode(model: model, atrybutWymiaru: new AtrybutWymiaru(model: model, wymiar: null, nazwa: "wersja", typWartosci: TypWartosci.twLiczba, ograniczWartosciDoZdefiniowanejListy: false, widocznyJakoWiecejPolWKostce: false)));

                // The progress bar is optional; with null, no UI is updated here.
                if (pbPostepOperacji != null)
                {
                    pbPostepOperacji.Visible = true;
                    pbPostepOperacji.Minimum = 0;
                    // The bar counts all cells of the mapping. It also advances for cells skipped
                    // as being on another sheet, so it always ends at Maximum.
                    pbPostepOperacji.Maximum = zsz.ListaKomorek.Count;
                    pbPostepOperacji.Value = 0;
                    pbPostepOperacji.Invalidate();
                    Application.DoEvents();
                }

                // Sheet name for the filter below; it is only compared when a sheet was given.
                string arkusz = ModulStartowy.Connector.GetWorkSheetName(ws);
                foreach (var zmapowanaKomorka in zsz.ListaKomorek.Values)
                {
                    // Jeżeli dane mają być zapisane ze wskazanego arkusza, a komórka nie jest na wskazany to ją pomijamy
                    if ((ws == null) || (zmapowanaKomorka.AdresKomorki.Worksheet == arkusz))
                    {
                        // odczytaj miarę
                        ZmapowanaKomorkaSzczegol miaraSzczegol = null;
                        // Both the mapping detail and a model measure with the same NazwaSQL are
                        // needed. If the detail names a measure missing from the model,
                        // miaraSzczegol is set but miara stays null, and the cell is rejected
                        // below.
                        Measure miara = null;

                        // odczytaj wymiary poza wymiarami modelu biznesowego
                        Dictionary<string, Object> wartosciWymiarow = new Dictionary<string, Object>();

                        // odczytaj wymiary modelu biznesowego
                        Dictionary<int, string> wartosciWymiarowModeluBiznesowego = new Dictionary<int, string>();

                        // The workbook-level dimension attribute cells are read again for each
                        // cell and shared by all cells. A cell-level Wymiar detail for one of
                        // these attributes then hits Dictionary.Add with an existing key and
                        // throws, which ends the whole mapping in ZapiszDaneModelu's catch.
                        foreach (var zmapowanyAtrybutWymiaru in zsz.ListaAtrybutowWymiarow.Values)
                            wartosciWymiarow.Add(zmapowanyAtrybutWymiaru.NazwaSQLAtrybutuWymiaru, ModulStartowy.Connector.GetValue(wb, zmapowanyAtrybutWymiaru.AdresKomorki.Worksheet, zmapowanyAtrybutWymiaru.HashKomorki));

                        foreach (var szczegolMapowania in zmapowanaKomorka.SzczegolyMapowania)
                        {
                            switch (szczegolMapowania.TypSzczegolu)
                            {
                                case TypSzczegoluMapowaniaKomorki.Miara:
                                    miaraSzczegol = szczegolMapowania;
                                    // The loop does not stop at the first match, so if several
                                    // measures share the NazwaSQL the last one is used. Likewise,
                                    // a later Miara detail replaces an earlier one.
                                    foreach (var _miara in model.Miary)
                                        if (_miara.NazwaSQL == szczegolMapowania.NazwaSQL) miara = _miara;

                                    break;
                                case TypSzczegoluMapowaniaKomorki.Wymiar:
                                    // A value starting with "=" is parsed by ExcelAddress as a
                                    // reference, and the referenced cell's value is used. Any
                                    // other value is taken literally as a string.
                                    if (szczegolMapowania.Wartosc.StartsWith("="))
                                    {
                                        ExcelAddress adr = new ExcelAddress(ModulStartowy.Connector.RCNames, szczegolMapowania.Wartosc);
                                        wartosciWymiarow.Add(szczegolMapowania.NazwaSQL, ModulStartowy.Connector.GetValue(wb, adr));
                                    }
                                    else
                                    {
                                        wartosciWymiarow.Add(szczegolMapowania.NazwaSQL, szczegolMapowania.Wartosc);
                                    }
                                    break;
                                case TypSzczegoluMapowaniaKomorki.ModelBiznesowy:
                                    // Keyed by level; a repeated level makes Add throw.
                                    wartosciWymiarowModeluBiznesowego.Add(szczegolMapowania.Poziom, szczegolMapowania.Wartosc);
                                    break;
                            }
                        }

                        if (miaraSzczegol != null && miara != null)
                        {
                            // The order matters. The measure value is checked first. The dimension
                            // check comes next, and it also fills in the current version. Only
                            // then are identifiers looked up, and that lookup needs the version
                            // value. Each check records its own error before returning false. The
                            // exception is an empty measure cell rejected by configuration, which
                            // is skipped with no message.
                            if (!SprawdzPoprawnoscMapowaniaMiary(wynik, zmapowanaKomorka, wb, miara)) continue;
                            if (!SprawdzPoprawnoscMapowaniaWymiarow(wynik, zmapowanaKomorka, wb, model, drzewoAtrybutowWymiarow, wartosciWymiarow)) continue;
                            if (!OdczytajIdentyfikatoryWartosciWymiarow(wynik, zmapowanaKomorka, drzewoAtrybutowWymiarow, wartosciWymiarow, model)) continue;

                            if (model.PosiadaKontroleUprawnien)
                            {
                                // Every measure needs an entry in UprawnieniaMiar. A missing one
                                // makes the indexer throw, and ZapiszDaneModelu reports that as a
                                // general error for the mapping.
                                if (!uprawnieniaGrupy.UprawnieniaMiar[miara.NazwaSQL].Zapis)
                                {
                                    wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object> { { Wlasciwosc.ZmapowanaKomorka, zmapowanaKomorka }, { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("BrakUprawnienZapis_Miara", miara.Nazwa) } });
                                    continue;
                                }

                                bool sprawdzenie = true;
                                // All trees are checked before the cell is skipped, so one cell
                                // can add several entries, one for each attribute value without
                                // write permission.
                                foreach (var wezel in drzewoAtrybutowWymiarow)
                                {
                                    AtrybutWymiaruNode _wezel = wezel;
                                    // The synthetic version node has no attribute permissions and
                                    // is not checked.
                                    if (_wezel.Leaf.AtrybutWymiaru.NazwaSQL == "wersja") continue;
                                    // Looked up by the leaf attribute's NazwaSQL and then by the
                                    // leaf's value identifier, which
                                    // OdczytajIdentyfikatoryWartosciWymiarow has just filled in.
                                    // Only the leaf of each chain is checked.
                                    bool sprawdzenie1 = uprawnieniaGrupy.UprawnieniaAtrybutowWymiaru[_wezel.Leaf.AtrybutWymiaru.NazwaSQL][_wezel.Leaf.Identyfikator];
                                    if (!sprawdzenie1)
                                        wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object> { { Wlasciwosc.ZmapowanaKomorka, zmapowanaKomorka }, { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("BrakUprawnienZapis_AtrybutWymiaru", _wezel.Leaf.Wartosc, _wezel.Leaf.Identyfikator, _wezel.Leaf.AtrybutWymiaru.Nazwa) } });
                                    sprawdzenie = sprawdzenie && sprawdzenie1;
                                }
                                if (!sprawdzenie) continue;
                            }

                            // odczytaj identyfikator wiersza modelu biznesowego
                            int identyfikatorModelBiznesowyWiersz = int.MinValue;
                            // Levels must be numbered from 0 without gaps, because the value under
                            // key Count - 1 is taken; for example, levels 0, 1 and 2 give level 2.
                            // A cell with no ModelBiznesowy detail makes the indexer look up key
                            // -1 and throw, which ZapiszDaneModelu reports as a general error.
                            if (!model.ModelBiznesowyNiewykorzystywany)
                                identyfikatorModelBiznesowyWiersz = OdczytajIdentyfikatorObiektuModeluBiznesowego(wynik, zmapowanaKomorka, model, wartosciWymiarowModeluBiznesowego[wartosciWymiarowModeluBiznesowego.Count - 1]);

                            // int.MinValue is the not-found result. A failed lookup has already
                            // been recorded by OdczytajIdentyfikatorObiektuModeluBiznesowego, so
                            // here the cell is simply not accepted. When the business model is
                            // unused, int.MinValue is stored and passed on to the write.
                            if (model.ModelBiznesowyNiewykorzystywany || identyfikatorModelBiznesowyWiersz != int.MinValue)
                            {
                                var kp = new Dictionary<Wlasciwosc, Object>();
                                kp.Add(Wlasciwosc.ZmapowanaKomorka, zmapowanaKomorka);

                                List<AtrybutWymiaruNode> drzewoAtrybutowWymiarow2 = new List<AtrybutWymiaruNode>();
                                foreach (var wezel in drzewoAtrybutowWymiarow)
                                {
                                    AtrybutWymiaruNode _wezel = wezel;
                                    // Cloned because drzewoAtrybutowWymiarow is reset and refilled
                                    // for the next cell. Storing the shared nodes would leave
                                    // every accepted cell holding the last cell's values and
                                    // identifiers.
                                    drzewoAtrybutowWymiarow2.Add(_wezel.Clone());
                                }

                                kp.Add(Wlasciwosc.DrzewoAtrybutowWymiaru, drzewoAtrybutowWymiarow2);
                                kp.Add(Wlasciwosc.ZmapowanaMiaraSzczegol, miaraSzczegol);
                                kp.Add(Wlasciwosc.ZmapowanaMiara, miara);
                                kp.Add(Wlasciwosc.IdentyfikatorObiektuModelu, identyfikatorModelBiznesowyWiersz);

                                wynik.KomorkiPoprawne.Add(kp);
                            }
                        }
                        else
                        {
                            // Reached when the cell has no Miara detail, with an empty name in the
                            // message, or when it names a measure the model lacks.
                            wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object> { { Wlasciwosc.ZmapowanaKomorka, zmapowanaKomorka }, { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("MapowanieKomorkiNaNieistniejacaMiare", miaraSzczegol == null ? "" : miaraSzczegol.NazwaSQL) } });
                        }
                    }

                    // Runs for every cell, inside or outside the sheet filter.
                    if (pbPostepOperacji != null)
                    {
                        pbPostepOperacji.Visible = true;
                        pbPostepOperacji.Value += 1;
                        pbPostepOperacji.Invalidate(true);
                        Application.DoEvents();
                    }
                }
            }

            /// <summary>
            /// Checks that the measure cell's value fits the measure's type. An empty cell (null,
            /// DBNull or Type.Missing) is accepted or rejected by TraktujPusteKomorkiJako0 alone,
            /// with no message. A value that does not convert becomes a warning and still passes
            /// when StosujKonwersjeTypow is set; otherwise it is rejected. Types not handled by the
            /// switch always pass.
            /// </summary>
            public static bool SprawdzPoprawnoscMapowaniaMiary(WynikZapisywaniaDanych wynik, ZmapowanaKomorka zk, object wb, Measure zmapowanaMiara)
            {
                var wartoscKomorki = ModulStartowy.Connector.GetValue(wb, zk.AdresKomorki.Worksheet, zk.HashKomorki);
                if (wartoscKomorki == null || wartoscKomorki == DBNull.Value || wartoscKomorki == Type.Missing)
                    return (MenadzerKonfiguracji.Instance.Consts.TraktujPusteKomorkiJako0);

                switch (zmapowanaMiara.TypWartosci)
                {
                    case TypWartosci.twLiczbaZmiennoprzecinkowa:
                        #region wartosc zmiennoprzecinkowa
                        var t1 = Lib.Conv.ToDouble(wartoscKomorki);
                        if (t1 == Double.MinValue)
                        {
                            if (MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypow)
                            {
                                wynik.KomorkiOstrzezenia.Add(new Dictionary<Wlasciwosc, Object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("WartoscNiezgodnaZTypemMiary", wartoscKomorki.ToString(), zmapowanaMiara.NazwaSQL, Lang.GetMsg("TypLiczbaZmiennoprzecinkowa")) } });
                            }
                            else
                            {
                                wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("WartoscNiezgodnaZTypemMiary2", wartoscKomorki.ToString(), Lang.GetMsg("TypLiczbaZmiennoprzecinkowa")) } });
                                return false;
                            }
                        }
                        break;
                        #endregion
                    case TypWartosci.twLiczba:
                        #region wartosc liczbowa
                        // Int32.MinValue from Lib.Conv.ToInt32 is taken as the failed-conversion
                        // result.
                        var t2 = Lib.Conv.ToInt32(wartoscKomorki);
                        if (t2 == Int32.MinValue)
                        {
                            if (MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypow)
                            {
                                wynik.KomorkiOstrzezenia.Add(new Dictionary<Wlasciwosc, Object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("WartoscNiezgodnaZTypemMiary", wartoscKomorki.ToString(), zmapowanaMiara.NazwaSQL, Lang.GetMsg("TypLiczba")) } });
                            }
                            else
                            {
                                wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("WartoscNiezgodnaZTypemMiary2", wartoscKomorki.ToString(), Lang.GetMsg("TypLiczba")) } });
                                return false;
                            }
                        }
                        break;
                        #endregion
                    case TypWartosci.twMoneta:
                        #region wartosc moeta
                        var t3 = Lib.Conv.ToDouble(wartoscKomorki);
                        // Money must convert and have at most two decimals. For example, 12.34
                        // rounds to itself and passes, while 12.345 rounds away from zero to
                        // 12.35, differs from the original and fails.
                        if (t3 == Double.MinValue || Math.Round(t3, 2, MidpointRounding.AwayFromZero) != t3)
                        {
                            if (MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypow)
                            {
                                wynik.KomorkiOstrzezenia.Add(new Dictionary<Wlasciwosc, Object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("WartoscNiezgodnaZTypemMiary", wartoscKomorki.ToString(), zmapowanaMiara.NazwaSQL, Lang.GetMsg("TypMoneta")) } });
                            }
                            else
                            {
                                wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("WartoscNiezgodnaZTypemMiary2", wartoscKomorki.ToString(), Lang.GetMsg("TypMoneta")) } });
                                return false;
                            }
                        }
                        break;
                        #endregion
                    case TypWartosci.twTekst:
                        #region wartosc tekstowa
                        // Only a null string counts as a failure here; empty cells returned
                        // earlier and never reach this point.
                        var t4 = Lib.Conv.ToString(wartoscKomorki);
                        if (t4 == null)
                        {
                            if (MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypow)
                            {
                                wynik.KomorkiOstrzezenia.Add(new Dictionary<Wlasciwosc, Object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("WartoscNiezgodnaZTypemMiary", wartoscKomorki.ToString(), zmapowanaMiara.NazwaSQL, Lang.GetMsg("TypTekst")) } });
                            }
                            else
                            {
                                wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("WartoscNiezgodnaZTypemMiary2", wartoscKomorki.ToString(), Lang.GetMsg("TypTekst")) } });
                                return false;
                            }
                        }
                        break;
                        #endregion
                }
                return true;
            }

            /// <summary>
            /// Checks that the cell supplies values for the model's dimension attributes and that
            /// each value fits the attribute's type, length and allowed list. Under global
            /// versioning the version may be absent from the cell: it is then added from the
            /// database, and a version that is given must equal the current one. wartosciWymiarow
            /// is changed in place, so the caller's later identifier lookup sees the version value.
            /// The first problem found adds one entry to KomorkiNiepoprawne and returns false.
            /// </summary>
            public static bool SprawdzPoprawnoscMapowaniaWymiarow(WynikZapisywaniaDanych wynik, ZmapowanaKomorka zk, object wb, MireMex.Model.Model model, List<AtrybutWymiaruNode> drzewoAtrybutowWymiarow, Dictionary<string, object> wartosciWymiarow)
            {
                List<string> nazwySQLAtrybutowWymiarow = new List<string>();
                // Collects the NazwaSQL of every node in every chain, root first, following
                // AtrybutPodrzedny down. For example, a root with two sub-attributes adds three
                // names.
                foreach (var wezel in drzewoAtrybutowWymiarow)
                {
                    nazwySQLAtrybutowWymiarow.Add(wezel.AtrybutWymiaru.NazwaSQL);
                    var _wezel = wezel;
                    while (_wezel.AtrybutPodrzedny != null)
                    {
                        _wezel = _wezel.AtrybutPodrzedny;
                        nazwySQLAtrybutowWymiarow.Add(_wezel.AtrybutWymiaru.NazwaSQL);
                    }
                }

                bool czyDziwnaLiczbaWymiarow;

                // Example: model names region, miasto and wersja (3) against cell values region
                // and miasto (2) under global versioning. The counts match as 2 + 1, the names
                // include "wersja" and the values lack it, so the count is not odd and the version
                // is filled in later. Every other case needs equal counts. Equal counts with
                // different names pass here and are caught by the missing-value check further
                // down.
                if (nazwySQLAtrybutowWymiarow.Count == wartosciWymiarow.Count + 1 && model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                    czyDziwnaLiczbaWymiarow = !nazwySQLAtrybutowWymiarow.Contains("wersja") || wartosciWymiarow.ContainsKey("wersja");
                else
                    czyDziwnaLiczbaWymiarow = !(nazwySQLAtrybutowWymiarow.Count == wartosciWymiarow.Count);

                if (czyDziwnaLiczbaWymiarow)
                {
                    // More values than attributes: the message lists each value name that is not a
                    // model attribute.
                    if (nazwySQLAtrybutowWymiarow.Count < wartosciWymiarow.Count)
                    {
                        var lista = new List<string>();
                        foreach (var key in wartosciWymiarow.Keys)
                        {
                            var nazwaSQLWartosciWymiaru = key;
                            bool znaleziony = false;
                            foreach (var nazwaSQLAtrybutuWymiaru in nazwySQLAtrybutowWymiarow)
                            {
                                var nazwaSQL = nazwaSQLAtrybutuWymiaru;
                                if (nazwaSQL == nazwaSQLWartosciWymiaru)
                                {
                                    znaleziony = true;
                                    break;
                                }
                            }
                            if (!znaleziony)
                                lista.Add(nazwaSQLWartosciWymiaru);
                        }

                        string lista2 = "";
                        foreach (var o in lista)
                        {
                            String str = o;
                            // Joins the names with ", "; for example, a and b give "a, b".
                            lista2 += (lista2 == "" ? "" : ", ") + str;
                        }

                        wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object>
                    {
                        {Wlasciwosc.ZmapowanaKomorka, zk},
                        {Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("MapowanieWiecejWartosci", lista2)}
                    });

                        return false;
                    }
                    else
                    {
                        // Fewer values than attributes: the message lists each model attribute
                        // that has no value, including the version when it is missing outside the
                        // global case.
                        var lista = new List<string>();
                        foreach (var o in nazwySQLAtrybutowWymiarow)
                        {
                            var nazwaSQLAtrybutuWymiaru = o;
                            bool znaleziony = wartosciWymiarow.Keys.Any(t => t == nazwaSQLAtrybutuWymiaru);

                            if (!znaleziony)
                                lista.Add(nazwaSQLAtrybutuWymiaru);
                        }

                        string lista2 = "";
                        foreach (var o in lista)
                        {
                            String str = o;
                            lista2 += (lista2 == "" ? "" : ", ") + str;
                        }

                        wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object>
                    {
                        {Wlasciwosc.ZmapowanaKomorka, zk},
                        {Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("MapowanieMniejWartosci", lista2)}
                    });
                        return false;
                    }
                }
                else
                {
                    // w mapowaniu są te same wymiary - sprawdź czy w nich są te same wartości
                    Dictionary<string, string> daneZKomorekBezWersji = new Dictionary<string, string>();
                    // Each root node is reset first. The string forms of the cell values for the
                    // model's attributes are gathered for the version query. An attribute name
                    // that appears in two chains would make Add throw.
                    foreach (var wezel in drzewoAtrybutowWymiarow)
                    {
                        var _wezel = wezel;
                        _wezel.Wyczysc();
                        for (AtrybutWymiaruNode wezel2 = _wezel; wezel2 != null; wezel2 = wezel2.AtrybutPodrzedny)
                        {
                            if (wartosciWymiarow.ContainsKey(wezel2.AtrybutWymiaru.NazwaSQL))
                                daneZKomorekBezWersji.Add(wezel2.AtrybutWymiaru.NazwaSQL, Lib.Conv.ToString(wartosciWymiarow[wezel2.AtrybutWymiaru.NazwaSQL]));
                        }
                    }

                    // Roots are processed in list order, and each chain is walked from root to
                    // leaf.
                    for (int i = 0; i < drzewoAtrybutowWymiarow.Count; i++)
                    {
                        // Parent values that filter the allowed list of the next restricted
                        // attribute in this chain; each root starts with a fresh list.
                        List<WartoscAtrybutuWymiaru> listaWartosciAtrybutuNadrzednego = new List<WartoscAtrybutuWymiaru>();
                        var _wezel = drzewoAtrybutowWymiarow[i];

                        #region wersja
                        if (_wezel.AtrybutWymiaru.NazwaSQL == "wersja")
                        {
                            // wersja - pobierz aktualny numer wersji modelu z tabeli, a z komórki pobierz wprowadzoną wartość i sprawdź czy jest taka sama
                            if (model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                            {
                                // The model builds the current-version query from the gathered
                                // attribute values.
                                string zapytanie = model.UtworzZapytanieZwracajaceAktualnyNumerWersji(daneZKomorekBezWersji);
                                // If this connection fails, the version is neither checked nor
                                // added and the node is skipped.
                                // OdczytajIdentyfikatoryWartosciWymiarow then resets the absent
                                // version node instead of looking it up.
                                if (model.SerwerDanych.Polacz(model.NazwaSQLBazy))
                                {
                                    var innaWersja = model.SerwerDanych.ExecuteScalar(zapytanie);
                                    // A result that does not convert gives the default of 1. The
                                    // number is in the same integer form as the cell's version,
                                    // and under decimal numbering it is shown divided by ten.
                                    var innaWersjaLiczba = Lib.Conv.ToInt32(innaWersja, false, defaultValue: 1);

                                    if (wartosciWymiarow.ContainsKey(_wezel.AtrybutWymiaru.NazwaSQL))
                                    {
                                        var wersja = Int32.MinValue;
                                        var _wersja = wartosciWymiarow[_wezel.AtrybutWymiaru.NazwaSQL];
                                        // Commas and dots are removed before parsing, so a cell
                                        // showing "2,3" or "2.3" is read as 23. With decimal
                                        // numbering the cell is read in tenths, so "2" is read as
                                        // 20. That matches the integer form that is compared with
                                        // the current version number.
                                        if (_wersja != null) wersja = Model.Model.OdczytajNumerWersji(_wersja, model.RodzajWersjonowaniaMiar, model.RodzajNumerowaniaWersjonowaniaMiar);

                                        // A cell with no usable version number, or with the
                                        // current one, takes the current version in its integer
                                        // form. Only an explicit, different number rejects the
                                        // cell.
                                        if (wersja == Int32.MinValue || wersja == innaWersjaLiczba)
                                            wartosciWymiarow[_wezel.AtrybutWymiaru.NazwaSQL] = innaWersjaLiczba;
                                        else if (wersja != innaWersjaLiczba)
                                        {
                                            // Formats the current version for the message: under
                                            // decimal numbering 23 becomes 2.3, otherwise it stays
                                            // 23. The Replace turns a comma separator into a dot,
                                            // so it is shown as 2.3 either way.
                                            string wersjaStringOrg = model.RodzajNumerowaniaWersjonowaniaMiar == RodzajNumerowaniaWersjonowaniaMiar.LiczbyZCzesciaDziesietna ? Lib.Conv.ToString(Math.Round(innaWersjaLiczba / 10.0, 2)) : Lib.Conv.ToString(innaWersjaLiczba);

                                            wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object>
                                            {
                                                {Wlasciwosc.ZmapowanaKomorka, zk},
                                                {Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("WymiarBledneMapowanieWersji", wersjaStringOrg.Replace(",", "."))}
                                            });
                                            return false;
                                        }
                                    }
                                    else
                                        wartosciWymiarow.Add(_wezel.AtrybutWymiaru.NazwaSQL, innaWersjaLiczba);

                                    // The version query runs against the model database.
                                    // Reconnecting to "MireMex" afterwards restores the
                                    // connection that ZapiszDaneModelu opened before calling these
                                    // checks.
                                    model.SerwerDanych.Rozlacz();
                                    model.SerwerDanych.Polacz("MireMex");
                                }
                                // Under global versioning the version node skips the generic
                                // checks below. Otherwise it falls through, is checked as a number
                                // like any other attribute, and must then be present among the
                                // cell values.
                                continue;
                            }
                        }
                        #endregion

                        ///////////////////////////////////
                        // Sprawdzenie poprawności danych wymiaru
                        ///////////////////////////////////
                        for (; _wezel != null; _wezel = _wezel.AtrybutPodrzedny)
                        {
                            object komorkaWymiar;
                            // Every attribute in the chain needs a value; a missing one rejects
                            // the cell, naming the attribute.
                            if (wartosciWymiarow.ContainsKey(_wezel.AtrybutWymiaru.NazwaSQL))
                            {
                                komorkaWymiar = wartosciWymiarow[_wezel.AtrybutWymiaru.NazwaSQL];
                                switch (_wezel.AtrybutWymiaru.TypWartosci)
                                {
                                    #region wartosc zmiennoprzecinkowa
                                    // These use the same failed-conversion results as the measure
                                    // check, but a failure here always rejects the cell, whatever
                                    // StosujKonwersjeTypow says.
                                    case TypWartosci.twLiczbaZmiennoprzecinkowa:
                                        var t1 = Lib.Conv.ToDouble(komorkaWymiar);
                                        if (t1 == Double.MinValue)
                                        {
                                            wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object>
                                        {
                                            {Wlasciwosc.ZmapowanaKomorka, zk},
                                            {Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("BladMapowaniaWymiaruZmiennyPrzecinek", _wezel.AtrybutWymiaru.NazwaSQL, komorkaWymiar == null ? Lang.GetMsg("Pusta") : komorkaWymiar.ToString())}
                                        });
                                            return false;
                                        }
                                        break;
                                    #endregion

                                    #region wartosc liczbowa
                                    case TypWartosci.twLiczba:
                                        var t2 = Lib.Conv.ToInt32(komorkaWymiar);
                                        if (t2 == Int32.MinValue)
                                        {
                                            wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object>
                                        {
                                            {Wlasciwosc.ZmapowanaKomorka, zk},
                                            {Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("BladMapowaniaWymiaruLiczba", _wezel.AtrybutWymiaru.NazwaSQL, komorkaWymiar == null ? Lang.GetMsg("Pusta") : komorkaWymiar.ToString())}
                                        });
                                            return false;
                                        }
                                        break;
                                    #endregion

                                    #region wartosc moeta
                                    // Unlike a money measure, a money attribute value is not
                                    // limited to two decimals.
                                    case TypWartosci.twMoneta:
                                        var t3 = Lib.Conv.ToDouble(komorkaWymiar);
                                        if (t3 == Double.MinValue)
                                        {
                                            wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object>
                                        {
                                            {Wlasciwosc.ZmapowanaKomorka, zk},
                                            {Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("BladMapowaniaWymiaruMoneta", _wezel.AtrybutWymiaru.NazwaSQL, komorkaWymiar == null ? Lang.GetMsg("Pusta") : komorkaWymiar.ToString())}
                                        });
                                            return false;
                                        }
                                        break;
                                    #endregion

                                    #region wartosc tekstowa
                                    case TypWartosci.twTekst:
                                        var t4 = Lib.Conv.ToString(komorkaWymiar);
                                        if (t4 == null)
                                        {
                                            wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object>
                                        {
                                            {Wlasciwosc.ZmapowanaKomorka, zk},
                                            {Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("BladMapowaniaWymiaruTekstNull", _wezel.AtrybutWymiaru.NazwaSQL, komorkaWymiar == null ? Lang.GetMsg("Pusta") : komorkaWymiar.ToString())}
                                        });
                                            return false;
                                        }
                                        // Attribute text longer than 128 characters is rejected,
                                        // and the message gives the actual length, for example
                                        // 130.
                                        if (t4.Length > 128)
                                        {
                                            wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object>
                                            {
                                                {Wlasciwosc.ZmapowanaKomorka, zk},
                                                {Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("BladMapowaniaWymiaruTekstZaDlugi", _wezel.AtrybutWymiaru.NazwaSQL, komorkaWymiar == null ? "0" : komorkaWymiar.ToString().Length.ToString(CultureInfo.InvariantCulture))}
                                            });
                                            return false;
                                        }
                                        break;
                                        #endregion
                                }
                            }
                            else
                            {
                                wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object>
                                {
                                    {Wlasciwosc.ZmapowanaKomorka, zk},
                                    {Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("WymiarBledneMapowanie", _wezel.AtrybutWymiaru.NazwaSQL)}
                                });
                                return false;
                            }

                            #region sprawdzenie czy wartosc jest dozwolona (wazne dla ograniczonych list)
                            // For an attribute limited to a list, the allowed values are fetched
                            // with the parent values collected so far as a filter.
                            if (_wezel.AtrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy)
                            {
                                var dostepneWartosciAtrybutuWymiaru = model.PobierzListeWartosciAtrybutuWymiaru(_wezel.AtrybutWymiaru, listaWartosciAtrybutuNadrzednego);

                                // An empty list of allowed values accepts any value. Otherwise the
                                // string form of the value must equal an entry for this same
                                // attribute.
                                bool dozwolonaWartosc = dostepneWartosciAtrybutuWymiaru.Count == 0;
                                foreach (var wartoscAtrybutuWymiaru in dostepneWartosciAtrybutuWymiaru)
                                    if (wartoscAtrybutuWymiaru.NazwaSQLAtrybutWymiaru == _wezel.AtrybutWymiaru.NazwaSQL && wartoscAtrybutuWymiaru.Wartosc == Lib.Conv.ToString(komorkaWymiar))
                                    {
                                        dozwolonaWartosc = true;
                                        break;
                                    }

                                if (!dozwolonaWartosc)
                                {
                                    wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object>
                                {
                                    {Wlasciwosc.ZmapowanaKomorka, zk},
                                    {Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("WymiarOgraniczonaLista", _wezel.AtrybutWymiaru.NazwaSQL, Lib.Conv.ToString(komorkaWymiar))}
                                });
                                    return false;
                                }
                            }
                            #endregion

                            // When the next attribute is restricted, this value is appended as a
                            // filter for it, so in a chain of three restricted attributes the
                            // third is filtered by both earlier values. An unrestricted child
                            // clears the list, so filtering starts over below it.
                            if (_wezel.AtrybutPodrzedny != null && _wezel.AtrybutPodrzedny.AtrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy)
                                listaWartosciAtrybutuNadrzednego.Add(new WartoscAtrybutuWymiaru(model, _wezel.AtrybutWymiaru.NazwaSQL, _wezel.AtrybutWymiaru.TypWartosci, Int32.MinValue, Lib.Conv.ToString(komorkaWymiar), Int32.MinValue, _wezel.AtrybutWymiaru.Wymiar.WymiarCzasu));
                            else
                                listaWartosciAtrybutuNadrzednego.Clear();
                        }
                    }
                    // Reached only when every chain has passed.
                    return true;
                }
            }

            /// <summary>
            /// Resolves the database identifier of each attribute value in every chain, using
            /// wartosciWymiarow as completed by the dimension check. Each root is reset, and
            /// PobierzIdentyfikatorWartosciAtrybutuWymiaru receives the whole tree list. A tree
            /// that is not Complete afterwards rejects the cell, and the message names the
            /// attribute reported by NazwaNiekompletnegoAtrybutu.
            /// </summary>
            public static bool OdczytajIdentyfikatoryWartosciWymiarow(WynikZapisywaniaDanych wynik, ZmapowanaKomorka zk, List<AtrybutWymiaruNode> drzewoAtrybutowWymiarow, Dictionary<string, object> wartosciWymiarow, MireMex.Model.Model model)
            {
                for (int i = 0; i < drzewoAtrybutowWymiarow.Count; i++)
                {
                    drzewoAtrybutowWymiarow[i].Wyczysc();
                    for (AtrybutWymiaruNode wezel = drzewoAtrybutowWymiarow[i]; wezel != null; wezel = wezel.AtrybutPodrzedny)
                    {
                        // Under global versioning the version is absent only when the version
                        // query could not connect; the node is then reset and left without a
                        // value.
                        if (wezel.AtrybutWymiaru.NazwaSQL == "wersja" && model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne && !wartosciWymiarow.ContainsKey(wezel.AtrybutWymiaru.NazwaSQL))
                        {
                            wezel.Wyczysc();
                            continue;
                        }

                        // Other attributes always have a value here, because the dimension check
                        // has already required one for every node.
                        var komorkaWymiaru = wartosciWymiarow[wezel.AtrybutWymiaru.NazwaSQL];

                        // A lookup runs when the node's stored value differs or it has no
                        // identifier yet. An unchanged node that already has an identifier is
                        // reset with Wyczysc instead.
                        if (wezel.Wartosc != Lib.Conv.ToString(komorkaWymiaru) || wezel.Identyfikator == Int32.MinValue)
                        {
                            wezel.Wartosc = Lib.Conv.ToString(komorkaWymiaru);
                            wezel.PobierzIdentyfikatorWartosciAtrybutuWymiaru(drzewoAtrybutowWymiarow);
                        }
                        else
                            wezel.Wyczysc();
                    }
                }

                // Completeness is judged for each root tree, and the first incomplete tree rejects
                // the cell.
                foreach (var wezel in drzewoAtrybutowWymiarow)
                {
                    if (!wezel.Complete)
                    {
                        wynik.KomorkiNiepoprawne.Add(new Dictionary<Wlasciwosc, Object>
                    {
                        {Wlasciwosc.ZmapowanaKomorka, zk},
                        {Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("BladIdentyfikatoraAtrybut", wezel.NazwaNiekompletnegoAtrybutu, wezel.AtrybutWymiaru.NazwaSQL)}
                    });
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Looks up the business model object for the given value. int.MinValue means not
            /// found; in that case it is recorded as the cell's error and also returned, so the
            /// caller only needs to test for it.
            /// </summary>
            public static Int32 OdczytajIdentyfikatorObiektuModeluBiznesowego(WynikZapisywaniaDanych wynik, ZmapowanaKomorka zk, MireMex.Model.Model model, string wartoscModelu)
            {
                Int32 identyfikatorObiektuModelu = model.SerwerDanych.Instance.PobierzIdentyfikatorObiektuModeluBiznesowego(model, wartoscModelu, false);
                if (identyfikatorObiektuModelu == Int32.MinValue)
                {
                    var kp = new Dictionary<Wlasciwosc, Object> { 
                        { Wlasciwosc.ZmapowanaKomorka, zk }, 
                        { Wlasciwosc.OpisZnalezionegoBledu, ZapisywanieDanych.Lang.GetMsg("BladIdentyfikatoraObiektBiznesowy", wartoscModelu) } 
                    };
                    wynik.KomorkiNiepoprawne.Add(kp);
                    return Int32.MinValue;
                }
                else
                    return identyfikatorObiektuModelu;
            }

            /// <summary>
            /// Validates and writes one mapping. When a sheet is given and no cell of the mapping
            /// lies on it, the method returns at once and leaves the result successful and empty.
            /// The model must exist and be published; otherwise only a general error is set.
            /// Validation and writing each use their own connection. Any exception, including the
            /// one thrown when no cell is accepted, is logged and turned into a general error
            /// carrying the exception's message, and the finally block disconnects in every case.
            /// </summary>
            public static void ZapiszDaneModelu(Label lPostepOperacjiEtykieta, szProgressBar pbPostepOperacji, object wb, object ws, DaneSkoroszytu daneSkoroszytu, ZmapowanyMireMex zsz, WynikZapisywaniaDanych wynik)
            {
                if (ws != null)
                {
                    bool czyWystepujeArkusz = false;
                    string arkusz = ModulStartowy.Connector.GetWorkSheetName(ws);
                    foreach (var zmapowanaKomorka in zsz.ListaKomorek.Values)
                    {
                        var _zmapowanaKomorka = zmapowanaKomorka;
                        if (_zmapowanaKomorka.AdresKomorki.Worksheet == arkusz)
                        {
                            czyWystepujeArkusz = true;
                            break;
                        }
                    }
                    // No cell on the requested sheet, so nothing is checked or written, and the
                    // result still counts as error-free in the Shown handler.
                    if (!czyWystepujeArkusz) return;
                }

                var model = MireMex.Model.MenadzerModelu.Instance.PobierzModel(zsz.SerwerDanych, zsz.IdentyfikatorSwiataZmiennych);
                // A model that exists but is not published is not written to.
                if (model != null && model.Opublikowany)
                {
                    try
                    {
                        if (lPostepOperacjiEtykieta != null)
                        {
                            lPostepOperacjiEtykieta.Text = Lang.GetMsg("SprawdzanieDanych", zsz.NazwaSwiataZmiennych, zsz.SerwerDanych.NazwaSerwera);
                            Application.DoEvents();
                        }

                        // The checks run on their own connection to "MireMex". It is closed
                        // before the write phase opens a new one.
                        model.SerwerDanych.Polacz("MireMex");
                        // If the checks throw, the disconnect below is skipped and the finally
                        // block closes the connection instead.
                        SprawdzPoprawnoscZaznaczonychKomorek(pbPostepOperacji, wynik, wb, ws, zsz, model);
                        model.SerwerDanych.Rozlacz();

                        // Writing starts only when at least one cell passed. Rejected cells of the
                        // same mapping stay in the result and are not written.
                        if (wynik.KomorkiPoprawne.Count > 0)
                        {
                            if (lPostepOperacjiEtykieta != null)
                            {
                                lPostepOperacjiEtykieta.Text = Lang.GetMsg("ZapisywanieDanych", zsz.NazwaSwiataZmiennych, zsz.SerwerDanych.NazwaSerwera);
                                lPostepOperacjiEtykieta.Visible = true;
                                Application.DoEvents();
                            }
                            model.SerwerDanych.Polacz("MireMex");

                            if (pbPostepOperacji != null)
                            {
                                pbPostepOperacji.Visible = true;
                                pbPostepOperacji.Minimum = 0;
                                // From here on the bar counts accepted cells only.
                                pbPostepOperacji.Maximum = wynik.KomorkiPoprawne.Count;
                                pbPostepOperacji.Value = 0;
                            }

                            foreach (var kp in wynik.KomorkiPoprawne)
                            {
                                var zmapowanaKomorka = (ZmapowanaKomorka)kp[Wlasciwosc.ZmapowanaKomorka];
                                var daneDoZapisania = new Dictionary<Measure, Object>();
                                // The measure value is read from the workbook again for the write,
                                // and each row gets one measure.
                                daneDoZapisania.Add((Measure)kp[Wlasciwosc.ZmapowanaMiara], ModulStartowy.Connector.GetValue(wb, zmapowanaKomorka.AdresKomorki.Worksheet, zmapowanaKomorka.HashKomorki));

                                var drzewoAtrybutowWymiarow = (System.Collections.Generic.List<AtrybutWymiaruNode>)kp[Wlasciwosc.DrzewoAtrybutowWymiaru];
                                var wymiaryWBazie = new Dictionary<AtrybutWymiaru, int>();
                                // One entry per root tree: the leaf attribute with the leaf's
                                // identifier, including the version node when versioning is on.
                                // Two trees with the same leaf attribute would make Add throw.
                                foreach (var _wezel in drzewoAtrybutowWymiarow)
                                    wymiaryWBazie.Add(_wezel.Leaf.AtrybutWymiaru, _wezel.Leaf.Identyfikator);

                                Int32 identyfikatorObiektuModelu = (int)kp[Wlasciwosc.IdentyfikatorObiektuModelu];

                                // Each accepted cell becomes its own row, with the dimension
                                // identifiers, the business model object id (int.MinValue when
                                // unused) and the measure value.
                                MenadzerModelu.Instance.ZapisywanieDanych_ZapiszWiersz(model, wymiaryWBazie, identyfikatorObiektuModelu, daneDoZapisania);

                                // Written cells are marked with a colour and/or an icon, as the
                                // workbook settings ask.
                                if (daneSkoroszytu.OznaczKomorkiKolorem)
                                    ModulStartowy.Connector.SetBackgroundColor(wb, zmapowanaKomorka.AdresKomorki, -1, true);
                                if (daneSkoroszytu.OznaczKomorkiIkona)
                                    ModulStartowy.Connector.SetFormatIcon(wb, zmapowanaKomorka.AdresKomorki, -1);

                                if (pbPostepOperacji != null)
                                {
                                    pbPostepOperacji.Value += 1;
                                    pbPostepOperacji.Invalidate();
                                    Application.DoEvents();
                                }
                            }

                            // After the rows, the mapping's shared dimension attribute cells are
                            // marked the same way, once per mapping.
                            foreach (var zmapowanyWymiar in zsz.ListaAtrybutowWymiarow.Values)
                            {
                                if (daneSkoroszytu.OznaczKomorkiKolorem)
                                    ModulStartowy.Connector.SetBackgroundColor(wb, zmapowanyWymiar.AdresKomorki, -1, true);
                                if (daneSkoroszytu.OznaczKomorkiIkona)
                                    ModulStartowy.Connector.SetFormatIcon(wb, zmapowanyWymiar.AdresKomorki, -1);
                            }
                        }
                        else
                        {
                            // Also thrown when every cell was rejected; the catch below turns it
                            // into the mapping's general error.
                            throw new Exception("Nie znaleziono żadnej komórki możliwej do zapisania. Sprwadź czy dokonano poprawnego mapowania modelu oraz czy odpowiednie komórki Excela mają nadanie nazwy w postaci SZx_y");
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged, the mapping is marked failed, and the text
                        // shown to the user includes ex.Message.
                        Log.Add(typeof(ZapisywanieDanych), Lib.LogObjects.Kategoria.BladSystemu, ZapisywanieDanych.Lang.GetMsg("BladZapisywania"), ex);
                        wynik.ZapisZakonczonyPoprawnie = false;
                        wynik.OpisBleduOgolnego = ZapisywanieDanych.Lang.GetMsg("BladZapisywaniaTresc", ex.Message);
                    }
                    finally
                    {
                        // Runs after both success and failure, closing the write connection or one
                        // left open by a failing check.
                        model.SerwerDanych.Rozlacz();
                    }
                }
                else
                {
                    // Tells apart a model that could not be found from one that exists but is not
                    // published.
                    if (model == null)
                    {
                        wynik.ZapisZakonczonyPoprawnie = false;
                        wynik.OpisBleduOgolnego = ZapisywanieDanych.Lang.GetMsg("BladModelUsuniety", zsz.NazwaSwiataZmiennych, zsz.IdentyfikatorSwiataZmiennych);
                    }
                    else
                    {
                        wynik.ZapisZakonczonyPoprawnie = false;
                        wynik.OpisBleduOgolnego = ZapisywanieDanych.Lang.GetMsg("BladModelNieopublikowany");
                    }
                }
            }

            /// <summary>
            /// Does all the work once the form is displayed. For each workbook it reads the data
            /// again with the form's progress bar, calls ZapiszDaneModelu for every mapping that
            /// has cells, and stores each result on that workbook. Afterwards the results form is
            /// shown when the configuration asks for confirmation or any mapping had a general
            /// error, a rejected cell or a warning. Then this form closes itself.
            /// </summary>
            private void ZapisywanieDanych_Shown(object sender, EventArgs e)
            {
                bool bezBledow = true;
                // Total steps are one per workbook for reading plus one per mapping; for example,
                // two workbooks with 2 and 3 mappings give 3 + 4 = 7. These counts come from the
                // constructor's read.
                foreach (var workbook in _workbooks.Values) _steps += 1 + workbook.DaneSkoroszytu.ListaMapowan.Count;

                foreach (var workbook in _workbooks.Keys)
                {
                    lKrok.Text = Lang.GetMsg("Krok", _step, _steps);
                    lNazwaSkoroszytuWartosc.Text = ModulStartowy.Connector.GetWorkBookName(workbook);
                    lPostepOperacjiEtykieta.Text = Lang.GetMsg("OdczytywanieDanychSkoroszytu");
                    this.Invalidate();
                    Application.DoEvents();

                    lKrok.Text = Lang.GetMsg("Krok", _step, _steps);
                    // The step number advances once for the read of each workbook.
                    _step++;
                    this.Invalidate();
                    Application.DoEvents();

                    ((IPostepOperacji)pbPostepOperacji).DoNotClose = true;
                    // The bar's DoNotClose flag is set only for the duration of this read and
                    // cleared right after it.
                    var daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook, true, pbPostepOperacji);
                    ((IPostepOperacji)pbPostepOperacji).DoNotClose = false;

                    foreach (var zsz in daneSkoroszytu.ListaMapowan)
                    {
                        lKrok.Text = Lang.GetMsg("Krok", _step, _steps);
                        _step++;
                        this.Invalidate();
                        Application.DoEvents();

                        // A mapping without cells produces no result but still takes up a step.
                        if (zsz.ListaKomorek.Count > 0)
                        {
                            var wynik = new WynikZapisywaniaDanych(zsz);
                            ZapiszDaneModelu(lPostepOperacjiEtykieta, pbPostepOperacji, workbook, this._worksheet, daneSkoroszytu, zsz, wynik);
                            // A single failed, rejected or warned result makes bezBledow false for
                            // the whole run.
                            bezBledow = bezBledow && wynik.ZapisZakonczonyPoprawnie && wynik.KomorkiNiepoprawne.Count == 0 && wynik.KomorkiOstrzezenia.Count == 0;
                            _workbooks[workbook].WynikZapisywaniaDanych.Add(wynik);
                        }
                    }
                }

                // ZapisywanieDanychBledy is shown without waiting, before this form closes, and
                // receives the whole workbook dictionary with all results.
                if (MenadzerKonfiguracji.Instance.Consts.PotwierdzajZapisDoBazyDanych || !bezBledow)
                {
                    ZapisywanieDanychBledy zapisywanieDanychBledy = new ZapisywanieDanychBledy(this._workbooks);
                    zapisywanieDanychBledy.Show();
                }
                Close();
            }

        #endregion

        #region kod projektanta formularza

            /// <summary>
            /// Disposes the designer components together with the form.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Designer layout. It also subscribes ZapisywanieDanych_Shown to the Shown event, and
            /// that handler starts the processing.
            /// </summary>
            private void InitializeComponent()
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZapisywanieDanych));
                this.pbPostepOperacji = new szProgressBar();
                this.panel1 = new System.Windows.Forms.Panel();
                this.lKrok = new System.Windows.Forms.Label();
                this.lNazwaSkoroszytu = new System.Windows.Forms.Label();
                this.lNazwaSkoroszytuWartosc = new System.Windows.Forms.Label();
                this.lPostepOperacjiEtykieta = new System.Windows.Forms.Label();
                this.line1 = new Line();
                this.panel1.SuspendLayout();
                this.SuspendLayout();
                // 
                // pbPostepOperacji
                // 
                this.pbPostepOperacji.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.pbPostepOperacji.Location = new System.Drawing.Point(12, 57);
                this.pbPostepOperacji.Name = "pbPostepOperacji";
                this.pbPostepOperacji.Size = new System.Drawing.Size(477, 23);
                this.pbPostepOperacji.TabIndex = 4;
                // 
                // panel1
                // 
                this.panel1.BackColor = System.Drawing.SystemColors.Control;
                this.panel1.Controls.Add(this.lKrok);
                this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.panel1.Location = new System.Drawing.Point(0, 94);
                this.panel1.Name = "panel1";
                this.panel1.Size = new System.Drawing.Size(501, 32);
                this.panel1.TabIndex = 5;
                // 
                // lKrok
                // 
                this.lKrok.AutoSize = true;
                this.lKrok.Location = new System.Drawing.Point(12, 9);
                this.lKrok.Name = "lKrok";
                this.lKrok.Size = new System.Drawing.Size(55, 13);
                this.lKrok.TabIndex = 0;
                this.lKrok.Text = "Krok 1 z 3";
                // 
                // lNazwaSkoroszytu
                // 
                this.lNazwaSkoroszytu.AutoSize = true;
                this.lNazwaSkoroszytu.Location = new System.Drawing.Point(12, 9);
                this.lNazwaSkoroszytu.Name = "lNazwaSkoroszytu";
                this.lNazwaSkoroszytu.Size = new System.Drawing.Size(120, 13);
                this.lNazwaSkoroszytu.TabIndex = 0;
                this.lNazwaSkoroszytu.Text = "Przetwarzany skoroszyt:";
                // 
                // lNazwaSkoroszytuWartosc
                // 
                this.lNazwaSkoroszytuWartosc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.lNazwaSkoroszytuWartosc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
                this.lNazwaSkoroszytuWartosc.Location = new System.Drawing.Point(138, 9);
                this.lNazwaSkoroszytuWartosc.Name = "lNazwaSkoroszytuWartosc";
                this.lNazwaSkoroszytuWartosc.Size = new System.Drawing.Size(351, 13);
                this.lNazwaSkoroszytuWartosc.TabIndex = 1;
                this.lNazwaSkoroszytuWartosc.Text = "Nazwa skoroszytu";
                // 
                // lPostepOperacjiEtykieta
                // 
                this.lPostepOperacjiEtykieta.AutoSize = true;
                this.lPostepOperacjiEtykieta.Location = new System.Drawing.Point(9, 38);
                this.lPostepOperacjiEtykieta.Name = "lPostepOperacjiEtykieta";
                this.lPostepOperacjiEtykieta.Size = new System.Drawing.Size(83, 13);
                this.lPostepOperacjiEtykieta.TabIndex = 3;
                this.lPostepOperacjiEtykieta.Text = "Postep operacji:";
                // 
                // line1
                // 
                this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.line1.DownRightColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
                this.line1.Horizontal = true;
                this.line1.Location = new System.Drawing.Point(12, 25);
                this.line1.Name = "line1";
                this.line1.Size = new System.Drawing.Size(477, 8);
                this.line1.TabIndex = 2;
                this.line1.UpperLeftColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(208)))), ((int)(((byte)(208)))));
                // 
                // ZapisywanieDanych
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.SystemColors.Window;
                this.ClientSize = new System.Drawing.Size(501, 126);
                this.Controls.Add(this.lPostepOperacjiEtykieta);
                this.Controls.Add(this.line1);
                this.Controls.Add(this.lNazwaSkoroszytuWartosc);
                this.Controls.Add(this.lNazwaSkoroszytu);
                this.Controls.Add(this.panel1);
                this.Controls.Add(this.pbPostepOperacji);
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.Name = "ZapisywanieDanych";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Text = "Zapisywanie danych";
                this.Shown += new System.EventHandler(this.ZapisywanieDanych_Shown);
                this.panel1.ResumeLayout(false);
                this.panel1.PerformLayout();
                this.ResumeLayout(false);
                this.PerformLayout();
            }

        #endregion

        #region sekcja typow

            /// <summary>
            /// Keys of the per-cell dictionaries in the result lists. Rejected and warning entries
            /// carry ZmapowanaKomorka and OpisZnalezionegoBledu. Accepted entries carry
            /// ZmapowanaKomorka, DrzewoAtrybutowWymiaru, ZmapowanaMiaraSzczegol, ZmapowanaMiara and
            /// IdentyfikatorObiektuModelu, which the write phase casts back to their types.
            /// </summary>
            public enum Wlasciwosc
            {
                RodzajZnalezionegoBledu = 0,
                ZmapowanaKomorka = 1,
                OpisZnalezionegoBledu = 2,
                DrzewoAtrybutowWymiaru = 3,
                ZmapowanaMiaraSzczegol = 4,
                ZmapowanaMiara = 5,
                IdentyfikatorObiektuModelu = 6
            }

            public enum RodzajZnalezionegoBledu
            {
                Blad = 0,
                Ostrzezenie = 1
            }

            /// <summary>
            /// The save scope passed to the constructor, whose switch handles each of the three
            /// values.
            /// </summary>
            public enum RodzajZapisywaniaDanych
            {
                ZapiszAktywnyArkusz = 0,
                ZapiszAktywnySkoroszyt = 1,
                ZapiszWszystkieOtwarteSkoroszyty = 2
            }

            /// <summary>
            /// The outcome for one mapping. It starts successful with empty lists.
            /// ZapisZakonczonyPoprawnie and OpisBleduOgolnego record a failure of the mapping as a
            /// whole, while the three lists hold the per-cell outcomes.
            /// </summary>
            public class WynikZapisywaniaDanych
            {
                private bool _zapisZakonczonyPoprawnie;
                private ZmapowanyMireMex _zmapowanyMireMex;
                private string _opisBleduOgolnego;
                private List<Dictionary<Wlasciwosc, Object>> _komorkiPoprawne;
                private List<Dictionary<Wlasciwosc, Object>> _komorkiNiepoprawne;
                private List<Dictionary<Wlasciwosc, Object>> _komorkiOstrzezenia;

                public bool ZapisZakonczonyPoprawnie { get { return this._zapisZakonczonyPoprawnie; } set { this._zapisZakonczonyPoprawnie = value; } }
                public ZmapowanyMireMex ZmapowanyMireMex { get { return this._zmapowanyMireMex; } set { this._zmapowanyMireMex = value; } }
                public string OpisBleduOgolnego { get { return this._opisBleduOgolnego; } set { this._opisBleduOgolnego = value; } }
                public List<Dictionary<Wlasciwosc, Object>> KomorkiPoprawne { get { return this._komorkiPoprawne; } set { this._komorkiPoprawne = value; } }
                public List<Dictionary<Wlasciwosc, Object>> KomorkiNiepoprawne { get { return this._komorkiNiepoprawne; } set { this._komorkiNiepoprawne = value; } }
                public List<Dictionary<Wlasciwosc, Object>> KomorkiOstrzezenia { get { return this._komorkiOstrzezenia; } set { this._komorkiOstrzezenia = value; } }

                public WynikZapisywaniaDanych(ZmapowanyMireMex zmapowanyMireMex)
                {
                    _zapisZakonczonyPoprawnie = true;
                    _zmapowanyMireMex = zmapowanyMireMex;
                    _opisBleduOgolnego = null;
                    _komorkiPoprawne = new List<Dictionary<Wlasciwosc, object>>();
                    _komorkiNiepoprawne = new List<Dictionary<Wlasciwosc, object>>();
                    _komorkiOstrzezenia = new List<Dictionary<Wlasciwosc, object>>();
                }
            }
            /// <summary>
            /// One entry of the dialog's workbook dictionary: the data read in the constructor,
            /// plus one result for each mapping with cells, appended in the Shown handler.
            /// </summary>
            public class WlasciwosciSkoroszytu
            {
                List<WynikZapisywaniaDanych> wynikZapisywaniaDanych;
                DaneSkoroszytu daneSkoroszytu;

                public List<WynikZapisywaniaDanych> WynikZapisywaniaDanych { get => wynikZapisywaniaDanych; set => wynikZapisywaniaDanych = value; }
                public DaneSkoroszytu DaneSkoroszytu { get => daneSkoroszytu; set => daneSkoroszytu = value; }

                public WlasciwosciSkoroszytu(DaneSkoroszytu daneSkoroszytu)
                {
                    this.WynikZapisywaniaDanych = new List<WynikZapisywaniaDanych>();
                    this.DaneSkoroszytu = daneSkoroszytu;
                }
            }
        #endregion

    }
}
