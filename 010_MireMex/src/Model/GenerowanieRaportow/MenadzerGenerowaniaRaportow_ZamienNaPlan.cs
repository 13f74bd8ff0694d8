/*
 * Converts the pivot table on the active report sheet into a plan sheet whose cells are mapped to
 * model measures, dimension attributes and business-model objects. Zamien runs the inherited
 * reading steps in a fixed order. It then builds the filter, row-header, column-header and data
 * buffers, and finally calls UtworzArkusz to write them into a new worksheet. The steps share
 * inherited state: the otp* areas read from the pivot, the buffers, atrybutyWymiarowFiltrowane,
 * WartosciFiltrow, zmapowanyMireMex and the running counter kolejnyNumerKomorki. The filter
 * section must run before the versioning check and the data section, because both read the lists
 * it fills.
 */
using System;
using System.Collections.Generic;
using Lib;
using Lib.LogObjects;
using ExcelConnector;
using MireMex.Model.DaneSkoroszytu;
using System.Text.RegularExpressions;

namespace MireMex.Model.GenerowanieRaportow
{
    /// <summary>
    /// Overrides Zamien of MenadzerGenerowaniaRaportow. The only state it declares itself is
    /// maksymalnaIloscPoziomowFiltrow; every other field it uses comes from the base class.
    /// </summary>
    class MenadzerGenerowaniaRaportow_ZamienNaPlan : MenadzerGenerowaniaRaportow
    {
        /// <summary>
        /// Largest number of hierarchy levels among the dimensions filtered in the pivot's filter
        /// area, never below 1. It widens buforFiltrow by (value − 1) extra columns, and
        /// UtworzArkusz repeats the filter formatting across those columns. Example: a 3×2 filter
        /// area with one filtered dimension of 3 levels gives a 3×4 buffer.
        /// </summary>
        int maksymalnaIloscPoziomowFiltrow;

        /// <summary>
        /// Adds nothing to the base constructor; all set-up happens in the steps that Zamien calls.
        /// </summary>
        public MenadzerGenerowaniaRaportow_ZamienNaPlan()
            : base()
        {
        }

        /// <summary>
        /// Returns true only when every step succeeded and the sheet was created. On any step that
        /// returns false, and on any exception, it returns whatever Clean(po) returns.
        /// </summary>
        public override bool Zamien()
        {
            // The progress window opens with a maximum of 0 while the pivot is being read, because
            // the cell counts of the areas are not known yet.
            PostepOperacji po = new PostepOperacji();
            po.Minimum = 0;
            po.Maximum = 0;
            po.Value = 0;
            po.Opis = Lang("OdczytywanieDanychTabeliPrzestawnej");
            po.Show();

            try
            {
                // Screen updating is switched off for the whole run. On the success path it is
                // switched back on only after the sheet is created; every early return goes
                // through Clean instead.
                ModulStartowy.Connector.ScreenUpdating(false);
                //Inicjacja połączenia z właściwym plikiem excela
                if (!Init())
                    return Clean(po);

                //Odczytanie całej listy aktywnych połęczeń w tym pliku raportu
                if (!OdczytajZrodloTabeliPrzestawnej(false))
                    return Clean(po);

                //Odczytanie modelu o którym mowa wyżej (również nazw skąd odczytany model).
                //Jeśli się nie powiedzie to... hm. Chyba nie ma co zamieniać z paneli na tabelę!
                if (!OdczytajModel(true))
                    return Clean(po);

                //Odczytanie wszelkich danych o tabeli przestawnej z widoku na obecny aktywny arkusz
                //Odczytanie ma obejmować: cały obszar filtrów, cały obszar wierszy, cały obszar kolumn i cały obszar danych.
                if (!OdczytajTabelePrzestawna())
                    return Clean(po);

                //teraz z danych wydobytych z Tabeli Przestawnej trzeba generować wszystko
                //zaczynając od doconstruowania pseudo-dokumentu do zapisania mapowanie (nazwasw).
                //działanie typowo per roboczo do przewidzenia co poszło nie do końca tak jak powinno
                po.Maximum = (otpFiltry == null ? 0 : otpFiltry.Rows * otpFiltry.Cols) +
                             (otpWiersze == null ? 0 : otpWiersze.Rows * otpWiersze.Cols) +
                             (otpKolumny == null ? 0 : otpKolumny.Rows * otpKolumny.Cols + otpWartosci.Rows * otpWartosci.Cols);
                // The maximum set just above is the number of cells the generate steps tick
                // through. GenerujSekcjeFiltrow and GenerujSekcjeDanych raise Value by one per
                // cell but never past Maximum.
                po.Opis = Lang("KonwertowanieListyFiltrow");

                //Generowanie sekcji filtrów.
                if (!GenerujSekcjeFiltrow(po))
                    return Clean(po);

                //Kontrola występowania wymiarów wersjonujących miary
                if (model.PosiadaWersjonowanieMiar)
                {
                    // Classic versioning needs "wersja" among the filtered attributes.
                    // GenerujSekcjeFiltrow adds it only when a filter's dimension name is "wersja"
                    // in any letter case, so this check must come after the filter section.
                    if (!atrybutyWymiarowFiltrowane.Contains("wersja") && model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieKlasyczne)
                    {
                        Komunikaty.ShowError(Lang("WFiltrachBrakujeAtrybutuKtoryWersjonujeMiary", "wersja"), null);
                        return Clean(po);
                    }
                    // For each versioning attribute, the attribute and every parent above it
                    // (followed through AtrybutNadrzedny until null) must have been filtered.
                    // Example: if a month attribute sits under a year attribute, both month and
                    // year must appear in the filter area, or the run ends here.
                    foreach (string wymiarWersji in model.AtrybutyWymiarowWWersjonowaniuMiar)
                    {
                        AtrybutWymiaru awymiaru = model.ZnajdzAtrybutWymiaruPoNazwieSQL(wymiarWersji);
                        // The versioning attribute name is looked up by SQL name in the model. A
                        // name the model does not know is reported and stops the conversion.
                        if (awymiaru == null)
                        {
                            Komunikaty.ShowError(Lang("ModelNieZawieraAtrybutuKtoryWersjonujeMiary", wymiarWersji), null);
                            return Clean(po);
                        }
                        while (awymiaru != null)
                        {
                            if (!atrybutyWymiarowFiltrowane.Contains(awymiaru.NazwaSQL))
                            {
                                Komunikaty.ShowError(Lang("WFiltrachBrakujeAtrybutuKtoryWersjonujeMiary", wymiarWersji), null);
                                return Clean(po);
                            }
                            awymiaru = awymiaru.AtrybutNadrzedny;
                        }
                    }
                }

                // Row headers are generated before column headers, and both before the data
                // section.
                po.Opis = Lang("KonwertowanieNaglowkowWierszy");

                //Generowanie sekcji nagłówkow wierszowych - ten zaczyna całą orgię ;p
                //Kolejność ważna!
                if (!GenerujSekcjeNaglowkowWierszy(po, true, true))
                    return Clean(po);

                //Teraz trzeba przygotować obszar nagłówków kolumn. Krok podobny jak wyżej
                //Kolejność ważna!
                po.Opis = Lang("KonwertowanieNaglowkowKolumn");
                // Column headers follow the row headers with the same pair of flag arguments.
                if (!GenerujSekcjeNaglowkowKolumn(po, true, true))
                    return Clean(po);

                //I wreszcie przystępowanie do najtrudniejszej rzeczy na świecie.
                // do konstruowania wartości komórek danych
                // kolenjość ważna ;p
                po.Opis = Lang("PrzygotowanieDoKonwertowaniaObszaruDanych");
                // The data section reads WartosciFiltrow and atrybutyWymiarowFiltrowane, filled by
                // the filter section, and the per-row and per-column value lists. It therefore
                // runs last among the generate steps.
                if (!GenerujSekcjeDanych(po))
                    return Clean(po);

                //dopiero potem tworzenie arkusza
                UtworzArkusz();
                // Reached only when every step succeeded; this is the one place on the success
                // path that restores screen updating.
                ModulStartowy.Connector.ScreenUpdating(true);
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is logged with this class's type and the
                // BladND category, and the run ends through Clean.
                Log.Add(this.GetType(), Kategoria.BladND, "Wystąpił błąd podczas zamieniania tabeli na plan", ex);
                return Clean(po);
            }

            // The progress window is closed here only on success; the failure paths hand it to
            // Clean.
            po.Close();
            return true;
        }

        //====================================GENERUJ==============================================

        /// <summary>
        /// Generuje całość formuł wstawianych w sekcji filtrów, oraz budoje listę dziwnyWymiarFiltrowany
        /// </summary>
        /// <param name="po">Obiektdo przedstawienia postepu prac</param>
        /// <returns>powodzenie operacji</returns>
        private bool GenerujSekcjeFiltrow(PostepOperacji po)
        {
            // Without a filter area the method succeeds without allocating buforFiltrow;
            // UtworzArkusz also skips the filter block when otpFiltry is null.
            if (otpFiltry != null)
            {
                // Reset on every call so a previous run cannot leave a wider buffer behind.
                maksymalnaIloscPoziomowFiltrow = 1;

                // First pass, one step per filter row. It reads the page-item unique name from the
                // cell one column right of the filter row's start. From that it collects the
                // filtered attributes and the deepest filtered hierarchy, both needed before the
                // buffer can be sized.
                for (int i = 0; i < otpFiltry.Rows; i++)
                {
                    string staraWartosc = ModulStartowy.Connector.GetPivotPageItemUnqName(ModulStartowy.Connector.GetRange(pivotWorkbook,
                        new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpFiltry.Row + i, otpFiltry.Col + 1)));

                    // A null unique name is reported with the message about the lowest level not
                    // being selected, and the whole conversion stops.
                    if (staraWartosc == null)
                    {
                        Komunikaty.ShowError(Lang("WartoscFiltraNiepoprawnaNiewybranyNajnizszyPoziom"), null);
                        return false;
                    }

                    // The address is shifted by dxRow/dxCol into target-sheet coordinates. The
                    // parsed NazwaWymiaru, NazwaHierarchi, NazwaAtrybutu and ListaWartosci of this
                    // object drive every match below.
                    WartoscKostki nowaWartoscKostki = new WartoscKostki(otpFiltry.Row + i + dxRow, otpFiltry.Col + 1 + dxCol, staraWartosc);

                    // A "wersja" filter (any letter case) is recorded under the literal name
                    // "wersja", which the versioning check in Zamien looks for. Math.Max with 1
                    // leaves the depth unchanged, because it is already at least 1.
                    if (model.PosiadaWersjonowanieMiar && nowaWartoscKostki.NazwaWymiaru.ToLower() == "wersja")
                    {
                        maksymalnaIloscPoziomowFiltrow = Math.Max(maksymalnaIloscPoziomowFiltrow, 1);
                        atrybutyWymiarowFiltrowane.Add("wersja");
                    }
                    else if (model.PosiadaWersjonowanieMiar && nowaWartoscKostki.NazwaWymiaru == "Aktualna")
                    {
                        maksymalnaIloscPoziomowFiltrow = Math.Max(maksymalnaIloscPoziomowFiltrow, 1);
                        //nie dodajemy atrybutu Aktualna do atrybutyWymiarowFiltrowane - powód: potrzebny jest w wersjonowaniu miar
                        //i zostaje odfiltrowany specjalnie w odpowiedniej procedurze.
                    }
                    else
                    {
                        // First match attempt: an attribute whose SQL name equals the filter's
                        // hierarchy name, with exactly one selected value. Each dimension's chain
                        // is walked downward through AtrybutPodrzedny. Only the matched attribute
                        // is recorded and the depth is unchanged; the search stops at the first
                        // hit.
                        bool czyZnaleziono = false;
                        foreach (Wymiar wymiar in model.Wymiary)
                        {
                            AtrybutWymiaru awymiaru = wymiar.AtrybutWymiaru;
                            while (awymiaru != null)
                            {
                                if (nowaWartoscKostki.NazwaHierarchi == awymiaru.NazwaSQL && nowaWartoscKostki.ListaWartosci.Count == 1)
                                {
                                    atrybutyWymiarowFiltrowane.Add(awymiaru.NazwaSQL);
                                    czyZnaleziono = true;
                                    break;
                                }
                                awymiaru = awymiaru.AtrybutPodrzedny;
                            }
                            if (czyZnaleziono)
                                break;
                        }
                        // Fallback: a dimension whose SQL name equals the filter's dimension name,
                        // or whose top attribute name equals the filter's attribute name. Every
                        // attribute in its chain is recorded and the depth rises to the
                        // dimension's level count. This loop does not stop at the first hit, so
                        // every matching dimension contributes.
                        if (!czyZnaleziono)
                        {
                            foreach (Wymiar wymiar in model.Wymiary)
                            {
                                if (nowaWartoscKostki.NazwaWymiaru == wymiar.NazwaSQL || nowaWartoscKostki.NazwaAtrybutu == wymiar.AtrybutWymiaru.Nazwa)
                                {
                                    AtrybutWymiaru awymiaru = wymiar.AtrybutWymiaru;
                                    while (awymiaru != null)
                                    {
                                        atrybutyWymiarowFiltrowane.Add(awymiaru.NazwaSQL);
                                        awymiaru = awymiaru.AtrybutPodrzedny;
                                    }
                                    maksymalnaIloscPoziomowFiltrow = Math.Max(maksymalnaIloscPoziomowFiltrow, wymiar.IloscPoziomow);
                                }
                            }
                        }
                    }
                }

                // Extra columns hold one formula per level for multi-level filters. Example: 4
                // filter rows, 2 columns and a depth of 3 give a 4×4 array.
                buforFiltrow = new object[otpFiltry.Rows, otpFiltry.Cols + maksymalnaIloscPoziomowFiltrow - 1];
                // Second pass over every cell of the filter area: cells outside the pivot are
                // copied, and pivot cells become ELEMENT formulas or plain values.
                for (int r = 0; r < otpFiltry.Rows; r++)
                {
                    for (int c = 0; c < otpFiltry.Cols; c++)
                    {
                        // The connector's result is cast to int; -1 marks a cell that holds no
                        // pivot element.
                        int licznik = (int)ModulStartowy.Connector.CzyKomorkaZawieraElementTabeliPrzestawnej(pivotWorksheet,
                            new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpFiltry.Row + r, otpFiltry.Col + c));
                        // Dane is indexed from 1, hence r + 1 and c + 1 for the 0-based buffer.
                        if (licznik==-1)
                        {
                            //komórka nie zawiera elementu tabeli przestawnej. Wykorzystujemy te właściwość
                            //aby tylko zmienić nazwy wymiarów i stworzyć sekcję filtrów do zapisu.
                            buforFiltrow[r, c] = otpFiltry.Dane[r + 1, c + 1];
                        }
                        else
                        {
                            //komórka zawiera element tabeli przestawnej
                            string staraWartosc = ModulStartowy.Connector.GetPivotPageItemUnqName(ModulStartowy.Connector.GetRange(pivotWorkbook,
                                new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpFiltry.Row + r, otpFiltry.Col + c)));
                            // Rebuilt from the unique name of the cell itself, with a null fourth
                            // argument, for the matching below.
                            WartoscKostki nowaWartoscKostki = new WartoscKostki(otpFiltry.Row + r + dxRow, otpFiltry.Col + 1 + dxCol, staraWartosc, null);

                            if (model.PosiadaWersjonowanieMiar && nowaWartoscKostki.NazwaWymiaru.ToLower() == "wersja")
                            {                               
                                // Registers a mapped attribute keyed "wersja". Its hash is
                                // HashSwiataZmiennych plus "_" plus the running counter, and its
                                // address has an empty sheet name that UtworzArkusz fills in
                                // later.
                                zmapowanyMireMex.ListaAtrybutowWymiarow.Add("wersja", new ZmapowanyAtrybutWymiaru(zmapowanyMireMex,
                                    zmapowanyMireMex.HashSwiataZmiennych + "_" + kolejnyNumerKomorki.ToString(), "wersja",
                                    new ExcelAddress(ModulStartowy.Connector.RCNames, "", otpFiltry.Row + r + dxRow, otpFiltry.Col + c + dxCol)));
                                // Incremented after every registration so each hash in this run is
                                // distinct. Example: counter 7 gives "<hash>_7", and the next
                                // registration gets "<hash>_8".
                                kolejnyNumerKomorki++;
                                //to wskazuje na to, aby zacząć wpisywać nazwę z wymiaru a nie z atrybutu
                                string[] dwaAtrybutywFormule = String.Format("=ELEMENT(\"{0}\"" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + "\"{1}\")", zrodlo,staraWartosc.Replace("\"", "\"\"")).Split('&');
                                // The ELEMENT formula text, with any quote in the unique name
                                // doubled, is split on '&'. Example: unique name "[W].[W].&[Plan]"
                                // gives two pieces, which are rejoined into the full formula. With
                                // no '&' the cell gets the first parsed value instead of a
                                // formula.
                                if (dwaAtrybutywFormule.Length > 1)
                                {
                                    string formula = dwaAtrybutywFormule[0];
                                    for (int ind = 1; ind <= 1; ind++)
                                        formula += "&" + dwaAtrybutywFormule[ind];
                                    // A unique name with more levels, such as ".&[2020].&[Q1]",
                                    // keeps only the first two pieces, which end "[2020].". The
                                    // trailing dot is replaced with the closing quote and
                                    // parenthesis, so the formula points at the first level.
                                    if (formula.EndsWith("."))
                                        formula = formula.Substring(0, formula.Length - 1) + "\")";
                                    buforFiltrow[r, c] = formula;
                                }
                                else
                                    buforFiltrow[r, c] = nowaWartoscKostki.ListaWartosci[0];
                            }
                            else if (model.PosiadaWersjonowanieMiar && nowaWartoscKostki.NazwaWymiaru == "Aktualna")
                            {
                                //kalkulować będziemy zawsze w aktualnej wersji, dlatego wymiar Aktualna można pominąć
                                buforFiltrow[r, c] = String.Format("=ELEMENT(\"{0}\";\"{1}\")", zrodlo, staraWartosc.Replace("\"", "\"\""));
                            }
                            else
                            {
                                // czylicba marks an "All" filter, which skips the lowest-level
                                // check further down. awymiaru is declared outside the loops
                                // because that check reads the attribute the search ended on.
                                bool znaleziono = false;
                                bool czylicba = false;
                                AtrybutWymiaru awymiaru = null;
                                foreach (Wymiar wymiar in model.Wymiary)
                                {
                                    awymiaru = wymiar.AtrybutWymiaru;
                                    while (awymiaru != null)
                                    {
                                        // Same single-value hierarchy match as in the first pass,
                                        // now producing the cell content.
                                        if (nowaWartoscKostki.NazwaHierarchi == awymiaru.NazwaSQL && nowaWartoscKostki.ListaWartosci.Count == 1)
                                        {
                                            // A filter left at "All" becomes a plain ELEMENT
                                            // formula without a mapped attribute, and the
                                            // lowest-level check is skipped for it.
                                            if (nowaWartoscKostki.ListaWartosci.Count == 1 && nowaWartoscKostki.ListaWartosci[0] == "All")
                                            {
                                                buforFiltrow[r, c] = String.Format("=ELEMENT(\"{0}\"" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + "\"{1}\")", zrodlo,staraWartosc.Replace("\"", "\"\""));
                                                czylicba = true;
                                            }
                                            else
                                            {
                                                // The mapped attribute is keyed by the matched
                                                // attribute's SQL name, with the target address of
                                                // this very cell.
                                                zmapowanyMireMex.ListaAtrybutowWymiarow.Add(awymiaru.NazwaSQL, new ZmapowanyAtrybutWymiaru(zmapowanyMireMex,
                                                        zmapowanyMireMex.HashSwiataZmiennych + "_" + kolejnyNumerKomorki.ToString(), awymiaru.NazwaSQL,
                                                        new ExcelAddress(ModulStartowy.Connector.RCNames, "", otpFiltry.Row + r + dxRow, otpFiltry.Col + c + dxCol)));
                                                kolejnyNumerKomorki++;
                                                string[] dwaAtrybutywFormule = String.Format("=ELEMENT(\"{0}\"" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + "\"{1}\")", zrodlo, staraWartosc.Replace("\"", "\"\"")).Split('&');
                                                if (dwaAtrybutywFormule.Length > 1)
                                                {
                                                    string formula = dwaAtrybutywFormule[0];
                                                    for (int ind = 1; ind <= 1; ind++)
                                                        formula += "&" + dwaAtrybutywFormule[ind];
                                                    if (formula.EndsWith("."))
                                                        formula = formula.Substring(0, formula.Length - 1) + "\")";
                                                    buforFiltrow[r, c] = formula;

                                                }
                                                else
                                                    buforFiltrow[r, c] = nowaWartoscKostki.ListaWartosci[0];
                                            }
                                            // Breaking here leaves awymiaru on the matched
                                            // attribute, so the check below tests whether it still
                                            // has a child level. The outer break ends the
                                            // dimension loop.
                                            znaleziono = true;
                                            break;
                                        }
                                        awymiaru = awymiaru.AtrybutPodrzedny;
                                    }
                                    if (znaleziono)
                                        break;
                                }
                                // When no hierarchy matched, the first loop has walked every chain
                                // to its end, so awymiaru is null here. The fallback matches the
                                // whole dimension by name.
                                if (!znaleziono)
                                {
                                    foreach (Wymiar wymiar in model.Wymiary)
                                    {
                                        if (nowaWartoscKostki.NazwaWymiaru == wymiar.NazwaSQL || nowaWartoscKostki.NazwaAtrybutu == wymiar.AtrybutWymiaru.Nazwa)
                                        {
                                            // An "All" selection on the whole dimension also
                                            // becomes a plain ELEMENT formula without mapping.
                                            if (nowaWartoscKostki.ListaWartosci.Count == 1 && nowaWartoscKostki.ListaWartosci[0] == "All")
                                            {
                                                buforFiltrow[r, c] = String.Format("=ELEMENT(\"{0}\"" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + "\"{1}\")",
                                                    zrodlo,staraWartosc.Replace("\"", "\"\""));
                                                czylicba = true;
                                            }
                                            else
                                            {                                        
                                                // licznikPosPodhierarchii is the number of '&'
                                                // pieces to append for the current column; it grows
                                                // by one per column.
                                                int licznikPosPodhierarchii = 1; //w związku z budową formuł ValuesLine tablica pierwsza - formuły jest od 1
                                                // Spreads a multi-value filter over adjacent
                                                // columns, one value per column, pairing column mc
                                                // with the next attribute down the chain. Example:
                                                // values [2020, Q1, Jan] in a year–quarter–month
                                                // dimension fill columns c, c+1 and c+2 with
                                                // formulas cut after the 1st, 2nd and 3rd piece.
                                                // These are the extra columns reserved by
                                                // maksymalnaIloscPoziomowFiltrow.
                                                for (int mc = c; mc < c + nowaWartoscKostki.ListaWartosci.Count; mc++)
                                                {
                                                    // Starts at the top attribute while awymiaru is
                                                    // null, then steps to the child on each column. It
                                                    // stays null once the chain is exhausted, and then
                                                    // no mapping is added.
                                                    awymiaru = awymiaru == null ? wymiar.AtrybutWymiaru : (awymiaru.AtrybutPodrzedny == null ? null : awymiaru.AtrybutPodrzedny);
                                                    if (awymiaru != null) //zdarzają się przypadki filtrowania na poziomie All, co skutkuje wyliczeniem awymiaru = null - filtr All
                                                    {
                                                        zmapowanyMireMex.ListaAtrybutowWymiarow.Add(awymiaru.NazwaSQL, new ZmapowanyAtrybutWymiaru(zmapowanyMireMex,
                                                            zmapowanyMireMex.HashSwiataZmiennych + "_" + kolejnyNumerKomorki.ToString(), awymiaru.NazwaSQL,
                                                            new ExcelAddress(ModulStartowy.Connector.RCNames, "", otpFiltry.Row + r + dxRow, otpFiltry.Col + mc + dxCol)));
                                                        kolejnyNumerKomorki++;
                                                    }
                                                    string[] dwaAtrybutywFormule = String.Format("=ELEMENT(\"{0}\"" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + "\"{1}\")", zrodlo, staraWartosc.Replace("\"", "\"\"")).Split('&');
                                                    // The formula keeps pieces 0 through
                                                    // licznikPosPodhierarchii. When there are fewer
                                                    // pieces, the column gets the plain value at
                                                    // position mc − c instead.
                                                    if (dwaAtrybutywFormule.Length > licznikPosPodhierarchii)
                                                    {
                                                        string formula = dwaAtrybutywFormule[0];
                                                        for (int ind = 1; ind <= licznikPosPodhierarchii; ind++)
                                                            formula += "&" + dwaAtrybutywFormule[ind];
                                                        if (formula.EndsWith("."))
                                                            formula = formula.Substring(0, formula.Length - 1) + "\")";
                                                        buforFiltrow[r, mc] = formula;
                                                    }
                                                    else
                                                        buforFiltrow[r, mc] = nowaWartoscKostki.ListaWartosci[mc - c];
                                                    // After the loop awymiaru holds the attribute paired
                                                    // with the last value, which is what the
                                                    // lowest-level check inspects.
                                                    licznikPosPodhierarchii++;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Skipped for "All". The check runs when the search ended on no
                                // attribute, or on one that still has a child level, meaning the
                                // last filtered level is not the lowest.
                                if(!czylicba)
                                if (awymiaru == null || awymiaru.AtrybutPodrzedny != null)
                                {
                                    //oznacza, że ostatnim wybranym filtrem nie jest najniższy poziom hierarchii (w uproszczeniu)
                                    //jak zatem wyciągnąć wartość z elementu tabeli przestawnej, gdy trzeba dać nazwę atrybutu wyżej?
                                    //https://docs.microsoft.com/en-us/previous-versions/sql/sql-server-2012/hh213580(v=sql.110)
                                    //!!! link wyżej pokazuje jak zrobić potrzebną funkcjonalność - problem jednak w tym,
                                    //że to co pokazuje na screenie jest poza krojem OLAP - tam jest dodatkowy atrybut jakiś
                                    //i skorzystanie z przykładu, np. [Customers].[City].&[London] &[UK]
                                    //działa tylko w TP dzięki temu, że customer ma dodatkowy wymiar tedy jest to poprawne.
                                    bool czyPasuja = false;
                                    // Walks down from the attribute the search ended on, looking
                                    // for the filter's hierarchy name. When awymiaru is null the
                                    // loop does not run and the filter is rejected.
                                    for (AtrybutWymiaru awymiaru2 = awymiaru; awymiaru2 != null; awymiaru2 = awymiaru2.AtrybutPodrzedny)
                                    {
                                        if (nowaWartoscKostki.NazwaHierarchi == awymiaru2.NazwaSQL)
                                        {
                                            //znaleziono, czyli ok
                                            czyPasuja = true;
                                            break;
                                        }
                                    }
                                    if (!czyPasuja)
                                    {
                                        // The message names the hierarchy so the user can see
                                        // which filter needs a lower level.
                                        Komunikaty.ShowError(Lang("WartoscFiltraNiepoprawnaNiewybranyNajnizszyPoziomNazwa", nowaWartoscKostki.NazwaHierarchi), null);
                                        return false;
                                    }
                                    //ewentualnie można to wygenerować, ale pod warunkiem że da się wybrać jedynie jeden element
                                    //ale i tak trochę potem wszystko się posypie, bo w rozwiązaniach panelowych da się filtrować na
                                    //poziomie wyżej hierarchii, dając jej nazwę, a to nie działa w interfejsie excela
                                }
                            }
                            
                            // Every pivot-element cell, whichever branch handled it, adds an entry
                            // at its own target address. GenerujSekcjeDanych uses these entries as
                            // the filters that apply to every data cell.
                            WartosciFiltrow.Add(new WartoscKostki(otpFiltry.Row + r + dxRow, otpFiltry.Col + c + dxCol, staraWartosc, null));
                        }
                        // Value stops at Maximum, while the window is still refreshed for every
                        // cell.
                        if (po.Value < po.Maximum)
                            po.Value++;
                        po.Refresh();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Tworzy zestaw formuł w obszarze danych
        /// </summary>
        /// <param name="po">Object do przedstawienia postępu operacji</param>
        /// <returns>powodzenie operacji</returns>
        private bool GenerujSekcjeDanych(PostepOperacji po)
        {
            //lista atrybutów pojawiających się w wierszach oraz kolumnach
            if (!ZbudujListeAtrybutowWWierszach())
                return false;
            // The row and column attribute lists are built first; if either fails, nothing in the
            // data area is generated.
            if (!ZbudujListeAtrybutowWKolumnach())
                return false;

            po.Opis = Lang("KonwertowanieObszaruDanych");
            // Extracts the measure name from a unique name of the form "[Measures].[X]"; for
            // "[Measures].[Sales]" group 1 is "Sales". Any other unique name, for example a row
            // label, does not match.
            Regex regex = new Regex("^\\[Measures\\]\\.\\[(.+)\\]$", RegexOptions.Compiled);
            // Without a values area the data loop is skipped, but the row and column mapping
            // tables below are still built.
            if (otpWartosci != null)
            {
                // miaryOperacji keeps the measure name of each data cell for GenerujPodsumowania.
                // do_zapisz_mapowanie records whether at least one cell was mapped.
                buforWartosci = new object[otpWartosci.Rows, otpWartosci.Cols];
                string[,] miaryOperacji = new string[otpWartosci.Rows, otpWartosci.Cols];
                bool do_zapisz_mapowanie = false;

                //pętla po elementach formuł, z uwzględnieniem każdego pola z tabeli wartości, nawet jeżeli other w wierszu lub kolumnie.
                for (int r = 0; r < otpWartosci.Rows; r++)
                {
                    for (int c = 0; c < otpWartosci.Cols; c++)
                    {
                        // The unique name of each cell in the values area decides whether it is a
                        // measure cell.
                        string staraWartosc = ModulStartowy.Connector.GetPivotItemUnqName(ModulStartowy.Connector.GetRange(pivotWorkbook,
                                                new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpWartosci.Row + r, otpWartosci.Col + c)));

                        // A null unique name is treated the same as a failed match.
                        Match match = staraWartosc == null ? null : regex.Match(staraWartosc);
                        if (match != null && match.Success)
                        {
                            miaryOperacji[r, c] = match.Groups[1].Value;
                            // Converted to the model's SQL naming so it can be compared with
                            // Measure.NazwaSQL below and stored in the mapping detail.
                            string nazwaPolaMW = Model.KonwertujNaNazweSQL(miaryOperacji[r, c]);

                            // bajoDypek receives the row or column value that belongs to the
                            // business model. When both a row and a column carry one, the column's
                            // value wins, because columns are scanned last.
                            WartoscKostki bajoDypek = null;
                            List<WartoscKostki> filtry = new List<WartoscKostki>();

                            //ustalenie filtrów, tak aby znalazły się wszystkie filtry z wiersza, z kolumny i z obszaru filtrów
                            foreach (WartoscKostki wartosc in WartosciFiltrow)
                            {
                                // Values from the filter area apply to every data cell, with
                                // Measures and null attribute names skipped. A business-model
                                // filter in the filter area aborts the whole method with an error.
                                if(wartosc.NazwaAtrybutu!="Measures" && wartosc.NazwaAtrybutu!=null)
                                {
                                    if (wartosc.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                                    {
                                        //operacje na poziomie modelu biznesowego teoretycznie nie są dozwolone
                                        Komunikaty.ShowError(Lang("ModelBiznesowyWObszarzeFiltrow"), null);
                                        return false;
                                    }
                                    else
                                        filtry.Add(wartosc);
                                }
                            }

                            // Row values are looked up by the data cell's row index r; missing or
                            // null entries add nothing.
                            if (wartosciWierszowe.ContainsKey(r) && wartosciWierszowe[r] != null)
                                foreach (WartoscKostki wartosc in wartosciWierszowe[r])
                                {
                                    if (wartosc.NazwaAtrybutu != "Measures" && wartosc.NazwaAtrybutu != null)
                                        if (wartosc.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                                            bajoDypek = wartosc;
                                        else
                                            filtry.Add(wartosc);
                                }

                            // Column values are looked up by the column index c, with the same
                            // skipping rules as for rows.
                            if (wartosciKolumnowe.ContainsKey(c) && wartosciKolumnowe[c] != null)
                                foreach (WartoscKostki wartosc in wartosciKolumnowe[c])
                                {
                                    if (wartosc.NazwaAtrybutu != "Measures" && wartosc.NazwaAtrybutu != null)
                                        if (wartosc.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                                            bajoDypek = wartosc;
                                        else
                                            filtry.Add(wartosc);
                                }

                            //Ds. MW wyspecyfikowanych w filtrze
                            bool filtrujeDoConajmniej1MW = model.ModelBiznesowyNiewykorzystywany || bajoDypek != null;
                            // When the business model is in use, a cell qualifies only if the last
                            // value of bajoDypek names an object without ObiektyPodrzedne.
                            // Example: [Region, Branch] looks up "Branch". If bajoDypek is null
                            // the first operand is false, so the lookup never runs on null.
                            if (filtrujeDoConajmniej1MW && !model.ModelBiznesowyNiewykorzystywany)
                            {
                                //istotne jest ustawienie poziomu na ostatnim (najniższym) występującym w filtrze (samo w sobie nazwy nie gwarantuje)
                                ModelBiznesowyObiekt MBO = model.ZnadzObiektModeluBiznesowegoRekurencyjnie(null, bajoDypek.ListaWartosci[bajoDypek.ListaWartosci.Count - 1]);
                                filtrujeDoConajmniej1MW = MBO != null && MBO.ObiektyPodrzedne.Count == 0;
                            }

                            // Parallel lists: the name at index k pairs with the value at index k,
                            // and the loop that adds the Wymiar details relies on that alignment.
                            List<string> filtrujeAtrybutyWymiarow = new List<string>();
                            List<string> wartosciFiltrujaceWymiary = new List<string>();
                            //Ds. wymiarów
                            foreach (WartoscKostki wartosc in filtry)
                            {
                                // Each filter value must be matched to a dimension; one unmatched
                                // value makes the cell unmappable, as set at the end of this loop.
                                bool znaleziono = false;
                                foreach (Wymiar wymiar in model.Wymiary)
                                {
                                    AtrybutWymiaru awymiaru = wymiar.AtrybutWymiaru;
                                    while (awymiaru != null)
                                    {
                                        // A single-value hierarchy match pins that attribute to
                                        // the value. If the same attribute arrives again from
                                        // another area, the first value kept wins.
                                        if (wartosc.NazwaHierarchi == awymiaru.NazwaSQL)
                                        {
                                            if (wartosc.ListaWartosci.Count == 1)
                                            {
                                                //zawężamy tylko do filtrów atrybutów ostatniego poziomu hierarchi, jako że poprzednie if ma to załatwić
                                                //a także zawężamy do tych filtrów, które ograniczają jedynie do konkretnej wartości, nie do jakiejś grupy
                                                if (!filtrujeAtrybutyWymiarow.Contains(awymiaru.NazwaSQL))
                                                {
                                                    filtrujeAtrybutyWymiarow.Add(awymiaru.NazwaSQL);
                                                    wartosciFiltrujaceWymiary.Add(wartosc.ListaWartosci[0]);
                                                }
                                                //trzeba w tym miejscu uważać, bo filtry mogą występować wiele razy - na poziomie filtrów, wierszy i kolumn
                                                //takie same filtry powtarzane wielokrotnie na raz w obszarze filtrów strasznie nie chcą działać w tabeli przestawnej
                                                znaleziono = true;
                                            }
                                            if (znaleziono)
                                                break;
                                        }
                                        // The walk continues down the chain until a match or the
                                        // end.
                                        awymiaru = awymiaru.AtrybutPodrzedny;
                                    }
                                }
                                // Fallback by dimension SQL name or top attribute name, taking the
                                // first matching dimension only.
                                if (!znaleziono)
                                {
                                    foreach (Wymiar wymiar in model.Wymiary)
                                    {
                                        if (wartosc.NazwaWymiaru == wymiar.NazwaSQL || wartosc.NazwaAtrybutu == wymiar.AtrybutWymiaru.Nazwa)
                                        {
                                            // Pairs value i with the i-th attribute down the
                                            // chain; attributes already pinned are kept. Example:
                                            // a 3-level dimension with [2020, Q1] pins year and
                                            // quarter, but the values do not cover all levels, so
                                            // the cell is not mapped. [2020, Q1, Jan] is accepted.
                                            if (wartosc.ListaWartosci.Count > 1)
                                            {
                                                int i = 0;
                                                AtrybutWymiaru awymiaru = wymiar.AtrybutWymiaru;
                                                while (awymiaru != null)
                                                {
                                                    if (!filtrujeAtrybutyWymiarow.Contains(awymiaru.NazwaSQL) && i < wartosc.ListaWartosci.Count)
                                                    {
                                                        filtrujeAtrybutyWymiarow.Add(awymiaru.NazwaSQL);
                                                        wartosciFiltrujaceWymiary.Add(wartosc.ListaWartosci[i]);
                                                    }
                                                    i++;
                                                    awymiaru = awymiaru.AtrybutPodrzedny;
                                                }
                                                znaleziono = (wartosc.ListaWartosci.Count == wymiar.IloscPoziomow);
                                            }
                                            else
                                            {
                                                //i jak masz listę składającą się z pojedynczego elementu 'all', to znaczy że wymiar jest odfiltrowywany od razu przy zasileniu
                                                if (!filtrujeAtrybutyWymiarow.Contains(wymiar.AtrybutWymiaru.NazwaSQL))
                                                {
                                                    filtrujeAtrybutyWymiarow.Add(wymiar.AtrybutWymiaru.NazwaSQL);
                                                    wartosciFiltrujaceWymiary.Add(wartosc.ListaWartosci[0]);
                                                }
                                                znaleziono = true;
                                            }

                                            //już znaleziono. Sprawdzenie czy cały wymiar występuje w wierszach, kolumnach lub filtrach.
                                            break;
                                        }
                                    }
                                }
                                // A "wersja" or "version" value counts as matched only under
                                // classic versioning, and nothing is added to the lists for it.
                                if (!znaleziono)
                                {
                                    //przypadek specjalny - wersjonowanie miar
                                    if (wartosc.NazwaWymiaru.ToLower() == "wersja" || wartosc.NazwaWymiaru.ToLower() == "version")
                                        if (model.PosiadaWersjonowanieMiar && model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieKlasyczne)
                                        {
                                            //w tym miejscu jest potrzebna ta lista filtrów, bo pierwszy filtr zazwyczaj
                                            //występuje na poziomie filtrów - w tej sekcji można byłoby je filtrować, jednak mogą one występować w innych obszarach w programie excel
                                            //stąd istotne jest ich zapisywanie, aby zapisać te same filtry co jest wymagane przez TP
                                            znaleziono = true;
                                        }
                                }

                                // After the loop this flag is true only if every filter value was
                                // matched.
                                filtrujeDoConajmniej1MW = filtrujeDoConajmniej1MW && znaleziono;
                            }

                            // Counts every attribute of every dimension. Example: dimensions of 3
                            // and 2 levels give 5, so a cell is mapped only when exactly 5
                            // attributes were pinned.
                            int ilAW = 0;
                            foreach (Wymiar wymiar in model.Wymiary)
                            {
                                AtrybutWymiaru awymiaru = wymiar.AtrybutWymiaru;
                                while (awymiaru != null)
                                {
                                    ilAW++;
                                    awymiaru = awymiaru.AtrybutPodrzedny;
                                }
                            }

                            // Every attribute must be pinned. The loop that follows also drops
                            // cells of calculated measures, so only plain measures at full detail
                            // get a mapping.
                            filtrujeDoConajmniej1MW = filtrujeDoConajmniej1MW && (ilAW == filtrujeAtrybutyWymiarow.Count);
                            //to pozwala na wyeliminowanie komórek w obszarze danych wynikających z kalkulacji - w akctualnej wersji MW nie ma sensu.
                            foreach (Measure measure in model.Miary)
                                if (measure.NazwaSQL == nazwaPolaMW && measure.Kalkulowana)
                                    filtrujeDoConajmniej1MW = false;


                            //typowe budowanie formuły jeżeli filtruje pod jedną wartość
                            if (filtrujeDoConajmniej1MW)
                            {
                                bool jelicba = false;
                                // The mapped cell's hash uses the same prefix and counter scheme
                                // as the mapped attributes, and its sheet name is filled in later
                                // by UtworzArkusz.
                                ZmapowanaKomorka zmapowanaKomorka = new ZmapowanaKomorka(zmapowanyMireMex,
                                        zmapowanyMireMex.HashSwiataZmiennych + "_" + kolejnyNumerKomorki.ToString(),
                                        new ExcelAddress(ModulStartowy.Connector.RCNames, "", otpWartosci.Row + r + dxRow, otpWartosci.Col + c + dxCol));
                                kolejnyNumerKomorki++;

                                // The measure detail is added first, with the measure's SQL name.
                                zmapowanaKomorka.SzczegolyMapowania.Add(new ZmapowanaKomorkaSzczegol(zmapowanaKomorka, TypSzczegoluMapowaniaKomorki.Miara, nazwaPolaMW, ""));
                                // Without a business model one detail with null and index 0 is
                                // added. Otherwise there is one detail per bajoDypek value with
                                // its position: [Region, Branch] adds index 0 and index 1.
                                if(model.ModelBiznesowyNiewykorzystywany)
                                    zmapowanaKomorka.SzczegolyMapowania.Add(new ZmapowanaKomorkaSzczegol(zmapowanaKomorka, 
                                        TypSzczegoluMapowaniaKomorki.ModelBiznesowy, "", null, 0));
                                else
                                for (int mbo = 0; mbo < bajoDypek.ListaWartosci.Count; mbo++)
                                        zmapowanaKomorka.SzczegolyMapowania.Add(new ZmapowanaKomorkaSzczegol(zmapowanaKomorka,
                                            TypSzczegoluMapowaniaKomorki.ModelBiznesowy, "", bajoDypek.ListaWartosci[mbo], mbo));

                                //gorąco podziękowania za ryby dla Świętego Ducha za wymyślenie tego, co następuje poniżej
                                int k = 0;
                                // Attributes already filtered in the filter area get no Wymiar
                                // detail here. k advances for every name so the name stays paired
                                // with its value.
                                foreach(string nazwa in filtrujeAtrybutyWymiarow)
                                {
                                    if (!atrybutyWymiarowFiltrowane.Contains(nazwa)) //wersja filtrowana w inny sposób, oraz wszystkie wymiary odfiltrowane na poziomie filtrów na All
                                        zmapowanaKomorka.SzczegolyMapowania.Add(new ZmapowanaKomorkaSzczegol(zmapowanaKomorka, TypSzczegoluMapowaniaKomorki.Wymiar, nazwa, wartosciFiltrujaceWymiary[k]));
                                    k++;
                                }

                                if (!jelicba)
                                {
                                    // Stored under its hash; a single stored cell is enough to
                                    // pass the empty-mapping check after the loop.
                                    zmapowanyMireMex.ListaKomorek.Add(zmapowanaKomorka.HashKomorki, zmapowanaKomorka);
                                    do_zapisz_mapowanie = true;
                                }

                                // The mapped cell keeps the value the pivot shows at this point.
                                buforWartosci[r, c] = otpWartosci.Dane[r + 1, c + 1];
                            }
                            else
                            {
                                // Unmapped measure cells stay null, and so do non-measure cells
                                // below; the fill loop after GenerujPodsumowania may set them
                                // later.
                                buforWartosci[r, c] = null;
                            }
                        }
                        else
                            //oznacza że to nie część danych a na przykład row labels lub col labels. Czyli po prostu przepisujemy dane.
                            buforWartosci[r, c] = null;

                        if (po.Value < po.Maximum)
                            po.Value++;
                        po.Refresh();
                    }
                }

                // If no data cell could be mapped the conversion fails here, before any worksheet
                // is created.
                if (!do_zapisz_mapowanie)
                {
                    Komunikaty.ShowError(Lang("BrakKomorekDanychWTabeliPrzestawnej"), null);
                    return false;
                }

                // buforWartosci is reassigned from GenerujPodsumowania, which receives the
                // per-cell measure names collected above.
                buforWartosci = GenerujPodsumowania(miaryOperacji, true);

                //uzupełnianie "gdzie da się" pogenerowanego obszaru komórkami z obszaru wartości, bo tam są jeszcze tabelaryczne podsumowania
                for (int r = 0; r < otpWartosci.Rows; r++)
                {
                    // Every cell still null takes the pivot's own value, when that value is not
                    // null.
                    for (int c = 0; c < otpWartosci.Cols; c++)
                        if (buforWartosci[r, c] == null && otpWartosci.Dane[r + 1, c + 1] != null)
                            buforWartosci[r, c] = otpWartosci.Dane[r + 1, c + 1];
                }
            }
            //kto by pomyślał ;p
            //podsumowania się też bierze cholibka!
            //no to teraz zrobić tabelkę mapowania wierszy
            try
            {
                // Row mapping table: each distinct attribute seen in the row values gets the next
                // index in first-seen order. Only as many levels are walked as the value has
                // entries, so [2020, Q1] in a year–quarter–month dimension adds year and quarter.
                int licznikIt = 0;
                var waatrybuty=new List<string>();
                foreach (List<WartoscKostki> wierszdane in wartosciWierszowe.Values)
                {
                    foreach (WartoscKostki wartosc in wierszdane)
                    {
                        if (wartosc.NazwaAtrybutu != null && wartosc.NazwaAtrybutu != "Measures" && wartosc.NazwaAtrybutu!=model.ModelBiznesowy.NazwaModeluBiznesowego)
                        {
                            foreach (Wymiar wymiar in model.Wymiary)
                            {
                                // Dimensions are matched here by Nazwa, not by NazwaSQL as in the
                                // data loop.
                                if (wymiar.Nazwa == wartosc.NazwaWymiaru)
                                {
                                    AtrybutWymiaru awymiaru = wymiar.AtrybutWymiaru;
                                    int licznikLokalnyAtrybutow = 0;
                                    while (awymiaru != null && wartosc.ListaWartosci.Count > licznikLokalnyAtrybutow)
                                    {
                                        if (!waatrybuty.Contains(awymiaru.NazwaSQL))
                                        {
                                            zmapowanyMireMex.ListaPivotTableWiersz.Add(licznikIt, new ZapisanyElementTabeliPrzestawnej(MireMex.Kontrolki.szPivotPanelElement.PivotPanelElementType.ppetWymiar, awymiaru.NazwaSQL));
                                            waatrybuty.Add(awymiaru.NazwaSQL);
                                            licznikIt++;
                                        }
                                        //dopóki jest wypełniona lista wartości i nie przekracza liczby poziomów to odczytujemy nazwy atrybutów
                                        licznikLokalnyAtrybutow++;
                                        awymiaru = awymiaru.AtrybutPodrzedny;
                                    }
                                }
                            }
                        }
                    }
                }
                // Column mapping table, built the same way with its own index and its own list of
                // attributes already seen.
                int kolumnLokalna = 0;
                List<string> wyakatrybuty = new List<string>();
                foreach (List<WartoscKostki> kolumndane in wartosciKolumnowe.Values)
                {
                    foreach (WartoscKostki wartosc in kolumndane)
                    {
                        if (wartosc.NazwaAtrybutu != null && wartosc.NazwaAtrybutu != "Measures" && wartosc.NazwaAtrybutu != model.ModelBiznesowy.NazwaModeluBiznesowego)
                        {
                            foreach (Wymiar wymiar in model.Wymiary)
                            {
                                if (wymiar.Nazwa == wartosc.NazwaWymiaru)
                                {
                                    AtrybutWymiaru awymiaru = wymiar.AtrybutWymiaru;
                                    int licznikLokalnyAtrybutow = 0;
                                    while (awymiaru != null && wartosc.ListaWartosci.Count > licznikLokalnyAtrybutow)
                                    {
                                        if (!wyakatrybuty.Contains(awymiaru.NazwaSQL))
                                        {
                                            zmapowanyMireMex.ListaPivotTableKolumna.Add(kolumnLokalna, new ZapisanyElementTabeliPrzestawnej(MireMex.Kontrolki.szPivotPanelElement.PivotPanelElementType.ppetWymiar, awymiaru.NazwaSQL));
                                            wyakatrybuty.Add(awymiaru.NazwaSQL);
                                            kolumnLokalna++;
                                        }
                                        //dopóki jest wypełniona lista wartości i nie przekracza liczby poziomów to odczytujemy nazwy atrybutów
                                        licznikLokalnyAtrybutow++;
                                        awymiaru = awymiaru.AtrybutPodrzedny;
                                    }
                                }
                            }
                        }
                    }
                }
                // After the dimension entries, a measures marker goes last in the column table and
                // a model marker last in the row table. Example: two row attributes put the model
                // marker at index 2.
                zmapowanyMireMex.ListaPivotTableKolumna.Add(kolumnLokalna, new ZapisanyElementTabeliPrzestawnej(MireMex.Kontrolki.szPivotPanelElement.PivotPanelElementType.ppetMiary, ""));
                zmapowanyMireMex.ListaPivotTableWiersz.Add(licznikIt, new ZapisanyElementTabeliPrzestawnej(MireMex.Kontrolki.szPivotPanelElement.PivotPanelElementType.ppetModel, ""));

            }
            catch (Exception ex)
            {
                // A failure while building the mapping tables is only logged; the method still
                // returns true.
                Log.Add(this.GetType(), Kategoria.BladND, "Wystąpił błąd podczas generowania sekcji danych w raporcie", ex);
            }
            return true;
        }

        /// <summary>
        /// Tworzy docelowy arkusz i kopiuje w nowo utworzony obszar mapowanej zawartości.
        /// </summary>
        /// <returns>Powodzenie operacji</returns>
        private bool UtworzArkusz()
        {
            // GetActiveWorkSheet below must come after this call, because it reads the name of the
            // newly added, active sheet.
            ModulStartowy.Connector.AddWorksheet(pivotWorkbook); //pierwsza czynność, ponieważ od razu stworzy nowy arkusz na pliku raportu
            string nazwaArkusza = ModulStartowy.Connector.GetWorkSheetName(ModulStartowy.Connector.GetActiveWorkSheet());
            object sheet = ModulStartowy.Connector.GetActiveWorkSheet();
            // nazwaArkusza addresses the target areas below, and dbnazwaArkusza goes into the
            // mapped addresses.
            string dbnazwaArkusza = ModulStartowy.Connector.GetWorkSheetName(sheet); //cała kwestia przez brak spr

            //potrzebne do zaimplementowania odpowiednich stronników w adresach komórek

            foreach (ZmapowanyAtrybutWymiaru zawym in zmapowanyMireMex.ListaAtrybutowWymiarow.Values)
                zawym.AdresKomorki.Worksheet = dbnazwaArkusza;
            // The addresses were created with an empty sheet name in the generate steps. Both the
            // attribute and cell mappings receive the new sheet's name here, before the workbook
            // data is saved.
            foreach (ZmapowanaKomorka koma in zmapowanyMireMex.ListaKomorek.Values)
                koma.AdresKomorki.Worksheet = dbnazwaArkusza;
            // Both flags are set before Zapisz, which writes the mapping into pivotWorkbook.
            daneSkoroszytu.DokonanoZmian = true; //aby na pewno zapisał to co tu jest
            daneSkoroszytu.DokonanoZmianMapowaniaNaModele = true; //aby odświeżyła się lista modeli w mapowaniu
            daneSkoroszytu.Zapisz(pivotWorkbook);

            //kopiowanie tego co się kopiuje
            if (otpFiltry != null)
            {
                //poprawienie wartości, gdzie 0 na przodzie
                for (int r = 0; r < otpFiltry.Rows; r++)
                {
                    // Text starting with "0" gets a leading apostrophe so Excel keeps it as text.
                    // Example: "007" becomes "'007", while "0,5", "0.5" and "0" stay as they are.
                    for (int c = 0; c < otpFiltry.Cols; c++)
                        if (buforFiltrow[r, c] != null && buforFiltrow[r, c].ToString().StartsWith("0") && !buforFiltrow[r, c].ToString().StartsWith("0,") && 
                            !buforFiltrow[r, c].ToString().StartsWith("0.") && !buforFiltrow[r, c].ToString().Trim().Equals("0"))
                            buforFiltrow[r, c] = "'" + buforFiltrow[r, c].ToString();
                }

                // Formats are copied from the pivot's filter area to the same-sized area shifted
                // by dxRow/dxCol on the new sheet.
                ModulStartowy.Connector.CopyCellFormat(
                    ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                           pivotWorksheetName, otpFiltry.Row, otpFiltry.Col, otpFiltry.Rows, otpFiltry.Cols)) /*Source*/,
                     ModulStartowy.Connector.GetRange(sheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                           nazwaArkusza, otpFiltry.Row + dxRow, otpFiltry.Col + dxCol, otpFiltry.Rows, otpFiltry.Cols)) /*Target*/);

                // Repeats the format one column further right on each step. With a depth of 3 it
                // copies the block at offset +1 to +2, then +2 to +3. Nothing runs at depth 1.
                for (int i = 1; i < maksymalnaIloscPoziomowFiltrow; i++) //aby nie kopiować tego co już skopiowane
                    ModulStartowy.Connector.CopyCellFormat(
                     ModulStartowy.Connector.GetRange(sheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                           nazwaArkusza, otpFiltry.Row + dxRow, otpFiltry.Col + dxCol + i, otpFiltry.Rows, otpFiltry.Cols)) /*Source*/,
                      ModulStartowy.Connector.GetRange(sheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                            nazwaArkusza, otpFiltry.Row + dxRow, otpFiltry.Col + dxCol + i + 1, otpFiltry.Rows, otpFiltry.Cols)) /*Target*/);

                // The write area is widened by the extra level columns so the whole buforFiltrow
                // lands on the sheet.
                ModulStartowy.Connector.SetValuesWorksheet(sheet,
                    new ExcelArea(ModulStartowy.Connector.RCNames, nazwaArkusza, otpFiltry.Row + dxRow, otpFiltry.Col + dxCol, otpFiltry.Rows, otpFiltry.Cols + maksymalnaIloscPoziomowFiltrow - 1),
                    buforFiltrow);
            }

            // Row headers: the leading-zero fix, then format copy, then a write from buforWierszy.
            if (otpWiersze != null)
            {
                for (int r = 0; r < otpWiersze.Rows; r++)
                {
                    for (int c = 0; c < otpWiersze.Cols; c++)
                        if (buforWierszy[r, c] != null && buforWierszy[r, c].ToString().StartsWith("0") && !buforWierszy[r, c].ToString().StartsWith("0,") &&
                            !buforWierszy[r, c].ToString().StartsWith("0.") && !buforWierszy[r, c].ToString().Trim().Equals("0"))
                            buforWierszy[r, c] = "'" + buforWierszy[r, c].ToString();
                }

                ModulStartowy.Connector.CopyCellFormat(
                    ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                           pivotWorksheetName, otpWiersze.Row, otpWiersze.Col, otpWiersze.Rows, otpWiersze.Cols)) /*Source*/,
                     ModulStartowy.Connector.GetRange(sheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                           nazwaArkusza, otpWiersze.Row + dxRow, otpWiersze.Col + dxCol, otpWiersze.Rows, otpWiersze.Cols)) /*Target*/);

                ModulStartowy.Connector.SetValuesWorksheet(sheet,
                    new ExcelArea(ModulStartowy.Connector.RCNames, nazwaArkusza, otpWiersze.Row + dxRow, otpWiersze.Col + dxCol, otpWiersze.Rows, otpWiersze.Cols),
                    buforWierszy);
            }

            // Column headers follow the same three steps using buforKolumn.
            if (otpKolumny != null)
            {
                for (int r = 0; r < otpKolumny.Rows; r++)
                {
                    for (int c = 0; c < otpKolumny.Cols; c++)
                        if (buforKolumn[r, c] != null && buforKolumn[r, c].ToString().StartsWith("0") && !buforKolumn[r, c].ToString().StartsWith("0,") &&
                            !buforKolumn[r, c].ToString().StartsWith("0.") && !buforKolumn[r, c].ToString().Trim().Equals("0"))
                            buforKolumn[r, c] = "'" + buforKolumn[r, c].ToString();
                }


                ModulStartowy.Connector.CopyCellFormat(
                    ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                           pivotWorksheetName, otpKolumny.Row, otpKolumny.Col, otpKolumny.Rows, otpKolumny.Cols)) /*Source*/,
                     ModulStartowy.Connector.GetRange(sheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                           nazwaArkusza, otpKolumny.Row + dxRow, otpKolumny.Col + dxCol, otpKolumny.Rows, otpKolumny.Cols)) /*Target*/);

                ModulStartowy.Connector.SetValuesWorksheet(sheet,
                    new ExcelArea(ModulStartowy.Connector.RCNames, nazwaArkusza, otpKolumny.Row + dxRow, otpKolumny.Col + dxCol, otpKolumny.Rows, otpKolumny.Cols),
                    buforKolumn);
            }

            //dane
            for (int r = 0; r < otpWartosci.Rows; r++)
            {
                // The data area is handled without a null check on otpWartosci, unlike the header
                // areas.
                for (int c = 0; c < otpWartosci.Cols; c++)
                {
                    if (buforWartosci[r, c] != null && buforWartosci[r, c].ToString().StartsWith("0") && !buforWartosci[r, c].ToString().StartsWith("0,") &&
                            !buforWartosci[r, c].ToString().StartsWith("0.") && !buforWartosci[r, c].ToString().Trim().Equals("0"))
                        buforWartosci[r, c] = "'" + buforWartosci[r, c].ToString();
                }
            }


            // The data area's format comes from the pivot's values area.
            ModulStartowy.Connector.CopyCellFormat(
                ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                       pivotWorksheetName, otpWartosci.Row, otpWartosci.Col, otpWartosci.Rows, otpWartosci.Cols)) /*Source*/,
                 ModulStartowy.Connector.GetRange(sheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                       nazwaArkusza, otpWartosci.Row + dxRow, otpWartosci.Col + dxCol, otpWartosci.Rows, otpWartosci.Cols)) /*Target*/);

            // Written after the formats so the values keep the copied formatting; afterwards the
            // header areas get CopyValuesOnly from the pivot onto the same targets.
            ModulStartowy.Connector.SetValuesWorksheet(sheet,
                new ExcelArea(ModulStartowy.Connector.RCNames, nazwaArkusza, otpWartosci.Row + dxRow, otpWartosci.Col + dxCol, otpWartosci.Rows, otpWartosci.Cols),
                buforWartosci);

            //podsumowania
            if (otpWiersze != null)
                ModulStartowy.Connector.CopyValuesOnly(
                    ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                           pivotWorksheetName, otpWiersze.Row, otpWiersze.Col, otpWiersze.Rows, otpWiersze.Cols)) /*Source*/,
                     ModulStartowy.Connector.GetRange(sheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                           nazwaArkusza, otpWiersze.Row + dxRow, otpWiersze.Col + dxCol, otpWiersze.Rows, otpWiersze.Cols)) /*Target*/);

            // The column header area gets the same CopyValuesOnly from the pivot onto the target
            // that buforKolumn was written to earlier.
            if (otpKolumny != null)
                ModulStartowy.Connector.CopyValuesOnly(
                    ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                           pivotWorksheetName, otpKolumny.Row, otpKolumny.Col, otpKolumny.Rows, otpKolumny.Cols)) /*Source*/,
                     ModulStartowy.Connector.GetRange(sheet, new ExcelArea(ModulStartowy.Connector.RCNames,
                                                           nazwaArkusza, otpKolumny.Row + dxRow, otpKolumny.Col + dxCol, otpKolumny.Rows, otpKolumny.Cols)) /*Target*/);

            // The new sheet is made active by name at the end.
            ModulStartowy.Connector.SetActiveWorkSheet(pivotWorkbook, nazwaArkusza); //jako dodatek pisania wielkich rzeczy - uczynienie arkusza aktywnym

            return true;
        }
    }
}
