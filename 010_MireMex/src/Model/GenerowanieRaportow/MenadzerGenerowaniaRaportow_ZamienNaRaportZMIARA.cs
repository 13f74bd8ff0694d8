/*
 * Converts an Excel pivot table into a new worksheet with the same layout and formatting. In that
 * sheet, filter cells hold ELEMENT formulas and measure cells hold ZMIARA formulas built from the
 * values of each cell's filters and its row and column headers. Zamien runs the steps in a fixed
 * order: it reads the pivot source, the model and the pivot areas, then converts the filters, then
 * the row and column headers, then the data area, and finally writes the new sheet.
 * GenerujSekcjeFiltrow fills WartosciFiltrow and the parametryzacja tree, and GenerujSekcjeDanych
 * reads both, so the filter step must come first. One progress window is shared by all steps and
 * advances once per processed cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelConnector;
using MireMex.Managers;
using MireMex.Model.Struktura;
using System.Xml.XPath;
using System.Text.RegularExpressions;

namespace MireMex.Model.GenerowanieRaportow
{
    /// <summary>
    /// Adds a filter-depth counter and a filter parametrization tree to the inherited pivot state;
    /// its Zamien override produces the ZMIARA form of the report.
    /// </summary>
    internal class MenadzerGenerowaniaRaportow_ZamienNaRaportZMIARA : MenadzerGenerowaniaRaportow
    {
        /// <summary>
        /// Holds the largest level count of any dimension used in the filter area, and never goes
        /// below 1. The filter buffer and the filter output range are widened by this value minus
        /// 1, so each level of a multi-level filter gets its own column. Example: 2 filter columns
        /// and a 3-level dimension give 2 + 3 - 1 = 4 output columns.
        /// </summary>
        private int maksymalnaIloscPoziomowFiltrow;
        /// <summary>
        /// Holds the roots of the filter parametrization trees: one entry per version filter and
        /// one per first level of each other filtered dimension, with deeper levels hung under
        /// AtrybutyPodrzedne. GenerujSekcjeDanych searches it so that formula arguments point at
        /// filter cells instead of literal values. Nothing in this class clears it.
        /// </summary>
        private List<AtrybutWymiaruParametryzacja> parametryzacja = new List<AtrybutWymiaruParametryzacja>();

        public MenadzerGenerowaniaRaportow_ZamienNaRaportZMIARA()
        {
        }

        public override bool Zamien()
        {
            // The progress range starts at zero, because Maximum can only be computed once the
            // pivot areas are known, after the four reading steps.
            PostepOperacji postepOperacji = new PostepOperacji();
            postepOperacji.Minimum = 0;
            postepOperacji.Maximum = 0;
            postepOperacji.Value = 0;
            postepOperacji.Opis = Lang("OdczytywanieDanychTabeliPrzestawnej");
            postepOperacji.Show();
            try
            {
                // Screen updating stays off for the whole conversion and is switched back on at
                // the end of the successful path, after Excel event handling is reattached.
                ModulStartowy.Connector.ScreenUpdating(false);
                // Each step must succeed before the next one runs, and a failure returns whatever
                // Clean gives back for the progress window. The later steps read otpFiltry,
                // otpWiersze, otpKolumny and otpWartosci, so these reads come first.
                if (!Init()) return Clean(postepOperacji);
                if (!OdczytajZrodloTabeliPrzestawnej(false)) return Clean(postepOperacji);
                if (!OdczytajModel(false)) return Clean(postepOperacji);
                if (!OdczytajTabelePrzestawna()) return Clean(postepOperacji);
                
                // Counts one progress tick per cell of every area. Filter, row and column areas
                // may be null and then count as zero, but the value area is used directly and must
                // exist. Example: filters 2x2, rows 10x2, columns 2x5 and values 10x5 give 4 + 20
                // + 10 + 50 = 84.
                postepOperacji.Maximum = 
                    (otpFiltry == null ? 0 : otpFiltry.Rows * otpFiltry.Cols) + 
                    (otpWiersze == null ? 0 : otpWiersze.Rows * otpWiersze.Cols) + 
                    (otpKolumny == null ? 0 : otpKolumny.Rows * otpKolumny.Cols) + 
                    (otpWartosci.Rows * otpWartosci.Cols);

                postepOperacji.Opis = Lang("KonwertowanieListyFiltrow");
                // Must run before GenerujSekcjeDanych, which reads the WartosciFiltrow entries and
                // the parametryzacja tree built here.
                if (!GenerujSekcjeFiltrow(postepOperacji)) return Clean(postepOperacji);

                postepOperacji.Opis = Lang("KonwertowanieNaglowkowWierszy");
                // Row and column headers are converted before the data area, whose formulas look
                // up WartosciNaglowkowWierszy, WartosciNaglowkowKolumn, wartosciWierszowe and
                // wartosciKolumnowe.
                if (!GenerujSekcjeNaglowkowWierszy(postepOperacji, true, true)) return Clean(postepOperacji);

                postepOperacji.Opis = Lang("KonwertowanieNaglowkowKolumn");
                if (!GenerujSekcjeNaglowkowKolumn(postepOperacji, true, true)) return Clean(postepOperacji);
                
                postepOperacji.Opis = Lang("PrzygotowanieDoKonwertowaniaObszaruDanych");
                if (!GenerujSekcjeDanych(postepOperacji)) return Clean(postepOperacji);

                // UtworzArkusz's result is not checked. The sheet is written only after every
                // buffer has been filled.
                UtworzArkusz();
                MenadzerObslugiZdarzenExcela.Instance.ReAttach(ModulStartowy.Connector);
                ModulStartowy.Connector.ScreenUpdating(true);
            }
            catch (Exception ex)
            {
                // Any exception is logged as fatal and then ends the same way as a failed step,
                // through Clean.
                Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Fatal, "Wystąpił błąd podczas zamieniania tabeli na raport ZMIARA", ex);
                return Clean(postepOperacji);
            }
            // The progress window is closed here only on the success path.
            postepOperacji.Close();
            return true;
        }

        /// <summary>
        /// Fills buforFiltrow with the new sheet's filter cells in two passes. The first pass
        /// checks each filter value and measures the deepest dimension; the second writes formulas
        /// or copied values and builds the parametrization trees. It returns false after showing an
        /// error when a filter does not reach its lowest level, and with no filter area it does
        /// nothing and returns true.
        /// </summary>
        private bool GenerujSekcjeFiltrow(PostepOperacji po)
        {
            if (otpFiltry != null)
            {
                maksymalnaIloscPoziomowFiltrow = 1;
                // The first pass reads only the value cell to the right of each filter label
                // (column + 1).
                for (int filtryRow = 0; filtryRow < otpFiltry.Rows; filtryRow++)
                {
                    string nazwa = ModulStartowy.Connector.GetPivotPageItemUnqName(ModulStartowy.Connector.GetRange(pivotWorkbook, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpFiltry.Row + filtryRow, otpFiltry.Col + 1)));
                    // A null unique name means no single member is picked, so the user is told the
                    // lowest level is not selected and the conversion stops.
                    if (nazwa == null)
                    {
                        Lib.Komunikaty.ShowError(Lang("WartoscFiltraNiepoprawnaNiewybranyNajnizszyPoziom"));
                        return false;
                    }
                    WartoscKostki wk = new WartoscKostki(otpFiltry.Row + filtryRow + dxRow, otpFiltry.Col + 1 + dxCol, nazwa);
                    if (wk.NazwaWymiaru.ToLower() == "wersja") maksymalnaIloscPoziomowFiltrow = Math.Max(maksymalnaIloscPoziomowFiltrow, 1);
                    // A filter matches a dimension by its SQL name or by the name of its top
                    // attribute. On a match, every attribute in that dimension's chain is marked
                    // as filtered and the dimension's level count may widen the buffer.
                    foreach (Wymiar wymiar in model.Wymiary)
                    {
                        if (wk.NazwaWymiaru == wymiar.NazwaSQL || wk.NazwaAtrybutu == wymiar.AtrybutWymiaru.Nazwa)
                        {
                            AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru;
                            while (atrybut != null)
                            {
                                atrybutyWymiarowFiltrowane.Add(atrybut.NazwaSQL);
                                atrybut = atrybut.AtrybutPodrzedny;
                            }
                            maksymalnaIloscPoziomowFiltrow = Math.Max(maksymalnaIloscPoziomowFiltrow,  wymiar.IloscPoziomow);
                        }
                    }
                }

                // The width Cols + max - 1 leaves room for the extra levels to the right of the
                // filter value, and UtworzArkusz writes this buffer to an area of the same width.
                buforFiltrow = new object[otpFiltry.Rows, otpFiltry.Cols + maksymalnaIloscPoziomowFiltrow - 1];
                for (int filtryRow = 0; filtryRow < otpFiltry.Rows; filtryRow++)
                {
                    for (int filtryCol = 0; filtryCol < otpFiltry.Cols; filtryCol++)
                    {
                        // A result other than -1 marks a cell tied to a pivot field. All other
                        // cells are copied from the raw pivot data in the else branch.
                        int par = ModulStartowy.Connector.CzyKomorkaZawieraElementTabeliPrzestawnej(pivotWorksheet, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpFiltry.Row + filtryRow, otpFiltry.Col + filtryCol));
                        if (par != -1)
                        {
                            string nazwa = ModulStartowy.Connector.GetPivotPageItemUnqName(ModulStartowy.Connector.GetRange(pivotWorkbook, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpFiltry.Row + filtryRow, otpFiltry.Col + filtryCol)));
                            WartoscKostki wk = new WartoscKostki(otpFiltry.Row + filtryRow + dxRow, otpFiltry.Col + 1 + dxCol, nazwa, null);
                            if (wk.NazwaWymiaru.ToLower() == "wersja")
                            {
                                // The version filter builds an ELEMENT formula from zrodlo and the
                                // member name, split on '&'. Example: name [W].[W].&[2] gives f[0]
                                // = =ELEMENT("src"S"[W].[W]. and f[1] = [2]"), where S is the
                                // separator. Rejoined, the text ends in ") , which is cut and
                                // replaced by "S0), and the attribute value becomes 2.
                                string[] f = String.Format(@"=ELEMENT(""{0}""" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + @"""{1}"")", zrodlo, nazwa).Split(new char[] { '&' });
                                // A name with no '&' yields no formula and no parametrization
                                // entry, so the cell stays null.
                                if (f.Length > 1)
                                {
                                    string ff = f[0];
                                    for (int jj = 1; jj <= 1; jj++) ff += "&" + f[jj];
                                    // A trailing '.' or closing quote and bracket is cut, and the
                                    // formula is closed again with an added 0 argument.
                                    if (ff.EndsWith(".")) 
                                        ff = ff.Substring(0, ff.Length - 1) + @"""" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + @"0)";
                                    else if (ff.EndsWith(@""")")) 
                                        ff = ff.Substring(0, ff.Length - 2) + @"""" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + @"0)";
                                    buforFiltrow[filtryRow, filtryCol] = ff;

                                    // The member value is taken from the second piece: a trailing
                                    // '.' or closing quote and bracket is stripped, then one pair
                                    // of enclosing square brackets.
                                    string wartoscAtrybutu = f[1];
                                    if (wartoscAtrybutu.EndsWith("."))
                                        wartoscAtrybutu = wartoscAtrybutu.Substring(0, wartoscAtrybutu.Length - 1);
                                    if (wartoscAtrybutu.EndsWith(@""")"))
                                        wartoscAtrybutu = wartoscAtrybutu.Substring(0, wartoscAtrybutu.Length - 2);
                                    if (wartoscAtrybutu.StartsWith("[") && wartoscAtrybutu.EndsWith("]"))
                                            wartoscAtrybutu = wartoscAtrybutu.Substring(1, wartoscAtrybutu.Length - 2);

                                    // Each version filter gets a new number-typed attribute
                                    // object, so the data step looks version entries up by
                                    // NazwaSQL, not by object reference.
                                    AtrybutWymiaru aw = new AtrybutWymiaru(model, null, "wersja", TypWartosci.twLiczba, false, false);
                                    // The address is absolute ($column$row) and points at this
                                    // filter cell on the new sheet, shifted by dxCol and dxRow.
                                    AtrybutWymiaruParametryzacja awp = new AtrybutWymiaruParametryzacja(aw, wartoscAtrybutu, "$" + ExcelAddress.ToColumnName(otpFiltry.Col + dxCol + filtryCol) + "$" + Lib.Conv.ToString(otpFiltry.Row + filtryRow + dxRow));
                                    this.parametryzacja.Add(awp);
                                }
                            }
                            else
                            {
                                // top walks down the dimension's attribute chain one level per
                                // output column. top2 is the last parametrization node created, so
                                // each deeper level becomes a child of the one before.
                                AtrybutWymiaru top = null;
                                AtrybutWymiaruParametryzacja top2 = null;
                                foreach (Wymiar wymiar in model.Wymiary)
                                {
                                    if (wk.NazwaWymiaru == wymiar.NazwaSQL || wk.NazwaAtrybutu == wymiar.AtrybutWymiaru.Nazwa)
                                    {
                                        int j = 1;
                                        // Writes one output column per value in ListaWartosci,
                                        // starting at the filter's own column, and j counts '&'
                                        // pieces so column kk gets the formula for the first j key
                                        // segments. Example: a name with two '&' splits into three
                                        // pieces, so the first column gets f0&f1 and the second
                                        // f0&f1&f2.
                                        for (int kk = filtryCol; kk < filtryCol + wk.ListaWartosci.Count; kk++)
                                        {
                                            top = top == null ? wymiar.AtrybutWymiaru : top.AtrybutPodrzedny;
                                            string[] f = String.Format(@"=ELEMENT(""{0}""" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + @"""{1}"")", zrodlo, nazwa).Split(new char[] { '&' });
                                            if (f.Length > j)
                                            {
                                                string ff = f[0];
                                                for (int jj = 1; jj <= j; jj++) ff += "&" + f[jj];

                                                if (ff.EndsWith("."))
                                                    ff = ff.Substring(0, ff.Length - 1) + @"""" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + @"0)";
                                                else if (ff.EndsWith(@""")"))
                                                    ff = ff.Substring(0, ff.Length - 2) + @"""" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + @"0)";
                                                buforFiltrow[filtryRow, kk] = ff;

                                                string wartoscAtrybutu = f[j];
                                                if (wartoscAtrybutu.EndsWith("."))
                                                    wartoscAtrybutu = wartoscAtrybutu.Substring(0, wartoscAtrybutu.Length - 1);
                                                if (wartoscAtrybutu.EndsWith(@""")"))
                                                    wartoscAtrybutu = wartoscAtrybutu.Substring(0, wartoscAtrybutu.Length - 2);
                                                if (wartoscAtrybutu.StartsWith("[") && wartoscAtrybutu.EndsWith("]"))
                                                    wartoscAtrybutu = wartoscAtrybutu.Substring(1, wartoscAtrybutu.Length - 2);

                                                AtrybutWymiaruParametryzacja awp = new AtrybutWymiaruParametryzacja(top, wartoscAtrybutu, "$" + ExcelAddress.ToColumnName(otpFiltry.Col + dxCol + kk) + "$" + Lib.Conv.ToString(otpFiltry.Row + filtryRow + dxRow));
                                                // The first level becomes a root in parametryzacja,
                                                // and each later level is linked both ways to its
                                                // parent node.
                                                if (top2 != null)
                                                {
                                                    awp.AtrybutNadrzedny = top2;
                                                    top2.AtrybutyPodrzedne.Add(awp);
                                                    top2 = awp;
                                                }
                                                else
                                                {
                                                    parametryzacja.Add(awp);
                                                    top2 = awp;
                                                }
                                            }
                                            //measureTotal
                                            else if (f[0].Trim().EndsWith(".[All]\")"))
                                            {
                                                // When the name has too few pieces but ends in an
                                                // [All] member, the unsplit piece is written and an
                                                // entry with an empty value is added, so the data
                                                // step can still reference this cell.
                                                buforFiltrow[filtryRow, kk] = f[0];
                                                AtrybutWymiaruParametryzacja awp = new AtrybutWymiaruParametryzacja(top, "", "$" + ExcelAddress.ToColumnName(otpFiltry.Col + dxCol + kk) + "$" + Lib.Conv.ToString(otpFiltry.Row + filtryRow + dxRow));
                                                if (top2 != null)
                                                {
                                                    awp.AtrybutNadrzedny = top2;
                                                    top2.AtrybutyPodrzedne.Add(awp);
                                                    top2 = awp;
                                                }
                                                else
                                                {
                                                    parametryzacja.Add(awp);
                                                    top2 = awp;
                                                }
                                            }
                                            else
                                                buforFiltrow[filtryRow, kk] = wk.ListaWartosci[kk - filtryCol];
                                            j++;
                                        }
                                    }
                                }
                                // A filter is accepted when its last matched attribute is the
                                // lowest level, or when its hierarchy name equals that attribute
                                // or one below it. If no dimension matched, top is null, the loop
                                // finds nothing and the conversion stops with an error naming the
                                // hierarchy.
                                if (top == null || top.AtrybutPodrzedny != null)
                                {
                                    bool istniejeWszystkoDoNajnizszegoPoziomu = false;
                                    AtrybutWymiaru atryb = top;
                                    while (atryb != null)
                                    {
                                        if (wk.NazwaHierarchi == atryb.NazwaSQL)
                                        {
                                            istniejeWszystkoDoNajnizszegoPoziomu = true;
                                            break;
                                        }
                                        atryb = atryb.AtrybutPodrzedny;
                                    }
                                    if (!istniejeWszystkoDoNajnizszegoPoziomu)
                                    {
                                        Lib.Komunikaty.ShowError(Lang("WartoscFiltraNiepoprawnaNiewybranyNajnizszyPoziomNazwa", wk.NazwaHierarchi));
                                        return false;
                                    }
                                }
                            }
                            // Each pivot-field cell is recorded at its new-sheet position so the
                            // data step can read its values.
                            WartosciFiltrow.Add(new WartoscKostki(otpFiltry.Row + filtryRow + dxRow, otpFiltry.Col + filtryCol + dxCol, nazwa, null));
                        }
                        else
                        {
                            string nazwa = ModulStartowy.Connector.GetPivotPageItemUnqName(ModulStartowy.Connector.GetRange(pivotWorkbook, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpFiltry.Row + filtryRow, otpFiltry.Col + filtryCol)));
                            WartosciFiltrow.Add(new WartoscKostki(otpFiltry.Row + filtryRow + dxRow, otpFiltry.Col + filtryCol + dxCol, nazwa, null));
                            // Dane is indexed from 1, hence the + 1 on both axes.
                            buforFiltrow[filtryRow, filtryCol] = ((object[,])otpFiltry.Dane)[filtryRow + 1, filtryCol + 1];
                        }
                        // Value is capped at Maximum, so extra ticks cannot push the progress past
                        // its end.
                        if (po.Value < po.Maximum) po.Value++;
                        po.Refresh();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fills buforWartosci with a ZMIARA formula for each measure cell whose coordinates cover
        /// every level in the model, and copies the other cells from the raw pivot data. It returns
        /// false when either attribute list cannot be built, when the business model sits in the
        /// filter area, or when no cell got a formula.
        /// </summary>
        private bool GenerujSekcjeDanych(PostepOperacji po)
        {
            if (!ZbudujListeAtrybutowWWierszach()) return false;
            if (!ZbudujListeAtrybutowWKolumnach()) return false;
            po.Opis = Lang("KonwertowanieObszaruDanych");
            // Accepts only measure unique names and captures the inner name. Example:
            // [Measures].[Sales] gives Sales, while a non-measure name leaves the cell on the
            // raw-copy path.
            Regex mvRegex = new Regex(@"^\[Measures\]\.\[(.+)\]$", RegexOptions.Compiled);
            if (otpWartosci != null)
            {
                buforWartosci = new object[otpWartosci.Rows, otpWartosci.Cols];
                // Measure names are kept per cell for GenerujPodsumowania, and non-measure cells
                // stay null.
                string[,] measureNames = new string[otpWartosci.Rows, otpWartosci.Cols];
                bool jestCoNaWartosci = false;
                for (int wartosciRow = 0; wartosciRow < otpWartosci.Rows; wartosciRow++)
                    for (int wartosciCol = 0; wartosciCol < otpWartosci.Cols; wartosciCol++)
                    {
                        string wartosc = ModulStartowy.Connector.GetPivotItemUnqName(ModulStartowy.Connector.GetRange(pivotWorkbook, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpWartosci.Row + wartosciRow, otpWartosci.Col + wartosciCol)));
                        Match m = wartosc == null ? null : mvRegex.Match(wartosc);
                        if (m != null && m.Success)
                        {
                            measureNames[wartosciRow, wartosciCol] = m.Groups[1].Value;
                        
                            //przygotowanie fragmentu, który musi być w każdej komórce - wartość rozwijana jest w ifie
                            
                            string nazwaAtrybutuNadWymiarow = null, zrodloAtrybutuNadWymiarow = null;
                            // Maps attribute name to member value for this cell.
                            // UtworzWartosciAtrybutow only adds missing keys, so for the same
                            // attribute filters win over rows and rows win over columns.
                            Dictionary<string, string> wartosciAtrybutowWymiarow = new Dictionary<string, string>();
                            foreach (WartoscKostki wk in WartosciFiltrow)
                            {
                                if (wk.NazwaAtrybutu != "Measures" && wk.NazwaAtrybutu != null)
                                {
                                    // A business-model attribute is allowed only in row or column
                                    // headers; in the filter area it aborts the whole data
                                    // section.
                                    if (wk.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                                    {
                                        Lib.Komunikaty.ShowError(Lang("ModelBiznesowyWObszarzeFiltrow"));
                                        return false;
                                    }
                                    else
                                        UtworzWartosciAtrybutow(wk, wartosciAtrybutowWymiarow);
                                }
                            }
                            //wiersze
                            if (wartosciWierszowe.ContainsKey(wartosciRow) && wartosciWierszowe[wartosciRow] != null)
                            {
                                foreach (WartoscKostki wk in wartosciWierszowe[wartosciRow])
                                {
                                    if (wk.NazwaAtrybutu != "Measures" && wk.NazwaAtrybutu != null)
                                        if (wk.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                                        {
                                            // A business-model row header supplies its last value
                                            // as the business object name and a reference with the
                                            // column fixed. Example: column C, row 7 gives $C7.
                                            nazwaAtrybutuNadWymiarow = wk.ListaWartosci[wk.ListaWartosci.Count - 1];
                                            zrodloAtrybutuNadWymiarow = "$" + ExcelAddress.ToColumnName(wk.Col) + wk.Row.ToString();
                                        }
                                        else
                                            UtworzWartosciAtrybutow(wk, wartosciAtrybutowWymiarow);
                                }

                            }
                            //kolumny
                            if (wartosciKolumnowe.ContainsKey(wartosciCol) && wartosciKolumnowe[wartosciCol] != null)
                            {
                                foreach (WartoscKostki wk in wartosciKolumnowe[wartosciCol])
                                {
                                    if (wk.NazwaAtrybutu != "Measures" && wk.NazwaAtrybutu != null)
                                        if (wk.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                                        {
                                            // A business-model column header instead fixes the
                                            // row. Example: column C, row 7 gives C$7.
                                            nazwaAtrybutuNadWymiarow = wk.ListaWartosci[wk.ListaWartosci.Count - 1];
                                            zrodloAtrybutuNadWymiarow = ExcelAddress.ToColumnName(wk.Col) + "$" + wk.Row.ToString();
                                        }
                                        else
                                            UtworzWartosciAtrybutow(wk, wartosciAtrybutowWymiarow);
                                }
                            }

                            // Counts every level of every dimension, plus one for version when the
                            // model versions its measures and this cell has a version value.
                            // Example: dimensions of 2 and 3 levels with a version give 6.
                            int iloscPoziomowWModelu = 0;
                            foreach (Wymiar wymiar in model.Wymiary)
                            {
                                iloscPoziomowWModelu += wymiar.IloscPoziomow;
                            }
                            if (model.PosiadaWersjonowanieMiar && wartosciAtrybutowWymiarow.ContainsKey("wersja")) iloscPoziomowWModelu += 1; //wymiar wersja ma zawsze jeden poziom
                            //wszystkie poziomy, wszystkie zmienne w kolumnach i wierszach
                            bool koduj = (model.ModelBiznesowyNiewykorzystywany || nazwaAtrybutuNadWymiarow != null) && iloscPoziomowWModelu == wartosciAtrybutowWymiarow.Count;

                            //znadz nazwę atrybutu biznesowego i uzaleznij od tego, czy jest on przecinany przez dodatkowe zmienne
                            ModelBiznesowyObiekt znaleziony = null;
                            if (koduj && !model.ModelBiznesowyNiewykorzystywany)
                            {
                                // The named business object must exist and must have no child
                                // objects; otherwise the cell gets no formula.
                                znaleziony = model.ZnadzObiektModeluBiznesowegoRekurencyjnie(null, nazwaAtrybutuNadWymiarow);
                                koduj = znaleziony != null && znaleziony.ObiektyPodrzedne.Count == 0;
                            }
                            else
                                zrodloAtrybutuNadWymiarow = @"""""";

                            string kod = null;
                            if (koduj)
                            {
                                // The formula starts with the source, the measure and the
                                // business-object reference, followed by one name/reference pair
                                // per attribute, from the top level of each dimension down.
                                kod = @"=ZMIARA(""" + nazwaZrodla + @""";""" + measureNames[wartosciRow, wartosciCol] + @""";" + zrodloAtrybutuNadWymiarow;
                                foreach (Wymiar wymiar in model.Wymiary)
                                {
                                    AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru;
                                    AtrybutWymiaruParametryzacja top = null;
                                    // Looks for a filter root on this dimension's top attribute
                                    // whose value equals the cell's value. When found, the
                                    // arguments reference filter cells down the tree for as long
                                    // as the child values keep matching.
                                    foreach (AtrybutWymiaruParametryzacja awp in parametryzacja)
                                    {
                                        if (awp.AtrybutWymiaru == atrybut && wartosciAtrybutowWymiarow.ContainsKey(atrybut.Nazwa) && awp.Wartosc == wartosciAtrybutowWymiarow[atrybut.Nazwa])
                                        {
                                            top = awp;
                                            break;
                                        }
                                    }
                                    while (atrybut != null)
                                    {
                                        if (top != null)
                                        {
                                            kod += ";\"" + atrybut.Nazwa + "\";" + top.Adres;
                                        }
                                        else
                                        {
                                            //najpierw szukam w kolumnach
                                            WartoscKostki wkKol = null;
                                            if (otpKolumny != null)
                                            {
                                                // Next it takes a column header in this value column
                                                // with the same dimension and exactly as many values
                                                // as the attribute's level. Its reference fixes the
                                                // header row and uses the value cell's column.
                                                for (int ii = 0; ii < otpKolumny.Rows; ii++)
                                                    if (WartosciNaglowkowKolumn[ii, wartosciCol] != null && WartosciNaglowkowKolumn[ii, wartosciCol].NazwaWymiaru == atrybut.Wymiar.Nazwa && WartosciNaglowkowKolumn[ii, wartosciCol].ListaWartosci.Count == atrybut.Level)
                                                    {
                                                        wkKol = WartosciNaglowkowKolumn[ii, wartosciCol];
                                                        break;
                                                    }
                                            }
                                            if (wkKol != null)
                                            {
                                                kod += ";\"" + atrybut.Nazwa + "\";" + ExcelAddress.ToColumnName(otpWartosci.Col + wartosciCol + dxCol) + "$" + wkKol.Row.ToString();
                                            }
                                            else
                                            {
                                                //szukam wiersza od najdalszego
                                                WartoscKostki wkWie = null;
                                                // Then it scans row headers from index wartosciRow +
                                                // 1 toward index 1, columns right to left. It takes
                                                // the first header of this dimension at this level
                                                // whose value, and every ancestor's value, equals
                                                // the cell's values, and references it with the
                                                // column fixed.
                                                for (int ii = wartosciRow + 1; ii > 0; ii--)
                                                {
                                                    for (int jj = (otpWiersze == null ? 0 : otpWiersze.Cols) - 1; jj > -1; jj--)
                                                        if (WartosciNaglowkowWierszy[ii, jj] != null && WartosciNaglowkowWierszy[ii, jj].NazwaWymiaru == atrybut.Wymiar.Nazwa && WartosciNaglowkowWierszy[ii, jj].ListaWartosci.Count == atrybut.Level)
                                                        {
                                                            AtrybutWymiaru atryb = atrybut;
                                                            while (atryb != null)
                                                            {
                                                                if (wartosciAtrybutowWymiarow[atryb.Nazwa] != WartosciNaglowkowWierszy[ii, jj].ListaWartosci[atryb.Level - 1])
                                                                {
                                                                    break;
                                                                }
                                                                atryb = atryb.AtrybutNadrzedny;
                                                                if (atryb == null)
                                                                    wkWie = WartosciNaglowkowWierszy[ii, jj];
                                                            }
                                                            if (wkWie != null)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    if (wkWie != null)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (wkWie != null)
                                                {
                                                    kod += ";\"" + atrybut.Nazwa + "\";$" + ExcelAddress.ToColumnName(wkWie.Col) + wkWie.Row.ToString();
                                                }
                                                else
                                                {
                                                    // For an All value it references any filter entry on
                                                    // the same SQL attribute name and otherwise writes
                                                    // the text All. An attribute with no value for this
                                                    // cell adds no argument at all.
                                                    if (wartosciAtrybutowWymiarow.ContainsKey(atrybut.Nazwa) && wartosciAtrybutowWymiarow[atrybut.Nazwa] == "All")
                                                    {
                                                        bool znalZmienna = false;
                                                        foreach (AtrybutWymiaruParametryzacja awp in parametryzacja)
                                                        {
                                                            if (awp.AtrybutWymiaru.NazwaSQL == atrybut.NazwaSQL)
                                                            {
                                                                kod += ";\"" + atrybut.Nazwa + "\";" + awp.Adres;
                                                                znalZmienna = true;
                                                                break;
                                                            }
                                                        }
                                                        if (!znalZmienna)
                                                        {
                                                            kod += ";\"" + atrybut.Nazwa + "\";\"" + (wartosciAtrybutowWymiarow.ContainsKey(atrybut.Nazwa) ? wartosciAtrybutowWymiarow[atrybut.Nazwa] : "") + "\"";
                                                        }
                                                    }
                                                    else if (wartosciAtrybutowWymiarow.ContainsKey(atrybut.Nazwa))
                                                    {
                                                        kod += ";\"" + atrybut.Nazwa + "\";\"" + wartosciAtrybutowWymiarow[atrybut.Nazwa] + "\"";
                                                    }
                                                }
                                            }
                                        }
                                        // Moving down a level keeps following the filter tree only
                                        // if a child node matches this level's value; otherwise
                                        // top is reset and lookups fall back to headers and
                                        // literals.
                                        atrybut = atrybut.AtrybutPodrzedny;
                                        if (atrybut == null)
                                            top = null;
                                        else
                                        {
                                            if (top != null)
                                            {
                                                bool znalAwp = false;
                                                foreach (AtrybutWymiaruParametryzacja x in top.AtrybutyPodrzedne)
                                                {
                                                    if (x.AtrybutWymiaru == atrybut && x.Wartosc == wartosciAtrybutowWymiarow[atrybut.Nazwa])
                                                    {
                                                        top = x;
                                                        znalAwp = true;
                                                        break;
                                                    }
                                                }
                                                if (!znalAwp)
                                                    top = null;
                                            }
                                        }
                                    }
                                }
                                // In versioned models the first version filter entry is appended
                                // as the last argument; without one, no version argument is added.
                                if (model.PosiadaWersjonowanieMiar)
                                {
                                    foreach (AtrybutWymiaruParametryzacja awp in parametryzacja)
                                    {
                                        if (awp.AtrybutWymiaru.NazwaSQL == "wersja")
                                        {
                                            kod += ";\"" + awp.AtrybutWymiaru.NazwaSQL + "\";" + awp.Adres;
                                            break;
                                        }
                                    }
                                }
                                kod += ")";
                            }
                            // Measure cells that do not qualify store null here and may be
                            // refilled from raw data after the summaries.
                            buforWartosci[wartosciRow, wartosciCol] = kod;
                            if (kod != null)
                            {
                                jestCoNaWartosci = true;
                            }

                        }else{
                            if (((object[,])otpWartosci.Dane)[wartosciRow + 1, wartosciCol + 1] != null)
                                buforWartosci[wartosciRow, wartosciCol] = ((object[,])otpWartosci.Dane)[wartosciRow + 1, wartosciCol + 1];
                        }
                        if (po.Value < po.Maximum) po.Value++;
                        po.Refresh();
                    }
                // If not one cell received a formula, the conversion is refused with a warning.
                if(!jestCoNaWartosci){
                    Lib.Komunikaty.ShowWarning(Lang("NieUdaloSieUtworzycFunkcjiZmiaraWKomorkach"));
                    return false;
                }

                // Replaces the buffer with GenerujPodsumowania's result, then copies raw pivot
                // data into every cell left null.
                buforWartosci = GenerujPodsumowania(measureNames, true);
                for (int wartosciRow = 0; wartosciRow < otpWartosci.Rows; wartosciRow++)
                    for (int wartosciCol = 0; wartosciCol < otpWartosci.Cols; wartosciCol++)
                        if (buforWartosci[wartosciRow, wartosciCol] == null && ((object[,])otpWartosci.Dane)[wartosciRow + 1, wartosciCol + 1] != null)
                            buforWartosci[wartosciRow, wartosciCol] = ((object[,])otpWartosci.Dane)[wartosciRow + 1, wartosciCol + 1];
            }
            return true;
        }

        /// <summary>
        /// Adds this header's or filter's member values to the dictionary without overwriting keys
        /// already present. A version value takes the first list entry, and only the first
        /// dimension matched by name is used.
        /// </summary>
        private void UtworzWartosciAtrybutow(WartoscKostki wk, Dictionary<string, string> wartosciAtrybutowWymiarow)
        {
            if (wk.NazwaWymiaru.ToLower() == "wersja")
            {
                    if (!wartosciAtrybutowWymiarow.ContainsKey("wersja"))
                        wartosciAtrybutowWymiarow.Add("wersja", wk.ListaWartosci[0]);
            }
            else
            {
                foreach (Wymiar wymiar in model.Wymiary)
                    if (wymiar.Nazwa == wk.NazwaWymiaru || wymiar.Nazwa == wk.NazwaAtrybutu) 
                    {
                        int j = 0;
                        AtrybutWymiaru atr = wymiar.AtrybutWymiaru;
                        bool znalBezposrednio = false;
                        AtrybutWymiaru atrSzukany = atr;
                        // If the hierarchy name equals one attribute's SQL name, only that
                        // attribute is set, and it takes the first value in the list.
                        while (atrSzukany != null)
                        {
                            if (wk.NazwaHierarchi == atrSzukany.NazwaSQL)
                            {
                                if (!wartosciAtrybutowWymiarow.ContainsKey(atrSzukany.Nazwa))
                                    wartosciAtrybutowWymiarow.Add(atrSzukany.Nazwa, wk.ListaWartosci[j]);
                                znalBezposrednio = true;
                                break;
                            }
                            atrSzukany = atrSzukany.AtrybutPodrzedny;
                        }
                        // Otherwise values are assigned by position from the top attribute down,
                        // stopping at the end of the list, the end of the chain or the first key
                        // already present. Example: values A and A1 with Region over City give
                        // Region=A and City=A1.
                        if(!znalBezposrednio)
                            while (atr != null && wk.ListaWartosci.Count > j && !wartosciAtrybutowWymiarow.ContainsKey(atr.Nazwa))
                            {
                                wartosciAtrybutowWymiarow.Add(atr.Nazwa, wk.ListaWartosci[j]);
                                j++;
                                atr = atr.AtrybutPodrzedny;
                            }
                        break;
                    }
            }
        }

        /// <summary>
        /// Creates a sheet and, for each area, copies the pivot's formatting to the same-sized
        /// range shifted by dxRow and dxCol, then writes that area's buffer. It always returns
        /// true.
        /// </summary>
        private bool UtworzArkusz()
        {
            ModulStartowy.Connector.AddWorksheet(pivotWorkbook);
            string currentWorksheetName = ModulStartowy.Connector.GetWorkSheetName(ModulStartowy.Connector.GetActiveWorkSheet());
            // The newly added sheet is taken as the active sheet after AddWorksheet.
            object nowyArkusz = ModulStartowy.Connector.GetActiveWorkSheet();
            string nowyArkuszName = ModulStartowy.Connector.GetWorkSheetName(nowyArkusz);
            if (otpFiltry != null)
            {
                // The filter range is widened by maksymalnaIloscPoziomowFiltrow - 1 columns so it
                // matches the shape of buforFiltrow.
                ModulStartowy.Connector.CopyCellFormat(ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpFiltry.Row, otpFiltry.Col, otpFiltry.Rows, otpFiltry.Cols)), ModulStartowy.Connector.GetRange(nowyArkusz, new ExcelArea(ModulStartowy.Connector.RCNames, nowyArkuszName, otpFiltry.Row + dxRow, otpFiltry.Col + dxCol, otpFiltry.Rows, otpFiltry.Cols + maksymalnaIloscPoziomowFiltrow - 1)));
                ModulStartowy.Connector.SetValuesWorksheet(nowyArkusz, new ExcelArea(ModulStartowy.Connector.RCNames, nowyArkuszName, otpFiltry.Row + dxRow, otpFiltry.Col + dxCol, otpFiltry.Rows, otpFiltry.Cols + maksymalnaIloscPoziomowFiltrow - 1), buforFiltrow);         
            }
            if (otpWiersze != null)
            {
                ModulStartowy.Connector.CopyCellFormat(ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpWiersze.Row, otpWiersze.Col, otpWiersze.Rows, otpWiersze.Cols)), ModulStartowy.Connector.GetRange(nowyArkusz, new ExcelArea(ModulStartowy.Connector.RCNames, nowyArkuszName, otpWiersze.Row + dxRow, otpWiersze.Col + dxCol, otpWiersze.Rows, otpWiersze.Cols)));
                ModulStartowy.Connector.SetValuesWorksheet(nowyArkusz, new ExcelArea(ModulStartowy.Connector.RCNames, nowyArkuszName, otpWiersze.Row + dxRow, otpWiersze.Col + dxCol, otpWiersze.Rows, otpWiersze.Cols), buforWierszy);           
            }
            if (otpKolumny != null)
            {
                ModulStartowy.Connector.CopyCellFormat(ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpKolumny.Row, otpKolumny.Col, otpKolumny.Rows, otpKolumny.Cols)), ModulStartowy.Connector.GetRange(nowyArkusz, new ExcelArea(ModulStartowy.Connector.RCNames, nowyArkuszName, otpKolumny.Row + dxRow, otpKolumny.Col + dxCol, otpKolumny.Rows, otpKolumny.Cols)));
                ModulStartowy.Connector.SetValuesWorksheet(nowyArkusz, new ExcelArea(ModulStartowy.Connector.RCNames, nowyArkuszName, otpKolumny.Row + dxRow, otpKolumny.Col + dxCol, otpKolumny.Rows, otpKolumny.Cols), buforKolumn);            
            }
            // The value area is written with no null check, matching Zamien's assumption that
            // otpWartosci exists.
            ModulStartowy.Connector.CopyCellFormat(ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpWartosci.Row, otpWartosci.Col, otpWartosci.Rows, otpWartosci.Cols)), ModulStartowy.Connector.GetRange(nowyArkusz, new ExcelArea(ModulStartowy.Connector.RCNames, nowyArkuszName, otpWartosci.Row + dxRow, otpWartosci.Col + dxCol, otpWartosci.Rows, otpWartosci.Cols)));
            ModulStartowy.Connector.SetValuesWorksheet(nowyArkusz, new ExcelArea(ModulStartowy.Connector.RCNames, nowyArkuszName, otpWartosci.Row + dxRow, otpWartosci.Col + dxCol, otpWartosci.Rows, otpWartosci.Cols), buforWartosci);        
            ModulStartowy.Connector.SetActiveWorkSheet(pivotWorkbook, currentWorksheetName);
            return true;
        }
    }
}
