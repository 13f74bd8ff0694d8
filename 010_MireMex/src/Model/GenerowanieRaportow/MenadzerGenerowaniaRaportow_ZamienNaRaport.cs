/*
 * Turns a pivot table into a plain report sheet. Filter cells become ELEMENT formulas, and data
 * cells become MIARAE formulas that point at the filter and header cells. Zamien runs inherited
 * Init and reader steps that fill the shared fields (otpFiltry, otpWiersze, otpKolumny,
 * otpWartosci, model, dxRow, dxCol). It then fills the filter, row-header, column-header and data
 * buffers in that order, and UtworzArkusz writes them to a new sheet. The data step depends on
 * WartosciFiltrow from the filter step and on header lists from the base class, so the order
 * cannot change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ExcelConnector;
using Lib;
namespace MireMex.Model.GenerowanieRaportow
{
    internal class MenadzerGenerowaniaRaportow_ZamienNaRaport : MenadzerGenerowaniaRaportow
    {
        public MenadzerGenerowaniaRaportow_ZamienNaRaport() : base() { }

        /// <summary>
        /// Returns true only when every stage succeeded. Any stage that returns false, or any
        /// exception, ends through Clean(po), whose result is returned instead.
        /// </summary>
        public override bool Zamien()
        {
            // The bounds start at zero because the area sizes are unknown until the pivot table
            // has been read; Maximum is set once they are known.
            PostepOperacji po = new PostepOperacji();
            po.Minimum = 0;
            po.Maximum = 0;
            po.Value = 0;
            po.Opis = Lang("OdczytywanieDanychTabeliPrzestawnej");
            po.Show();

            try
            {
                ModulStartowy.Connector.ScreenUpdating(false);
                // Each reader fills fields that the later steps use without checking, so a failure
                // must stop the run here.
                if (!Init()) return Clean(po);
                if (!OdczytajZrodloTabeliPrzestawnej(false)) return Clean(po);
                if (!OdczytajModel(false)) return Clean(po);
                if (!OdczytajTabelePrzestawna()) return Clean(po);

                // The bar counts one step per cell across all four areas; filter, row and column
                // areas may be absent, but the values area is always counted. Example: filters
                // 2x1, rows 10x2, columns 2x5 and values 10x5 give 2+20+10+50 = 82 steps.
                po.Maximum = (otpFiltry == null ? 0 : otpFiltry.Rows * otpFiltry.Cols) +
                            (otpWiersze == null ? 0 : otpWiersze.Rows * otpWiersze.Cols) +
                            (otpKolumny == null ? 0 : otpKolumny.Rows * otpKolumny.Cols) + otpWartosci.Rows * otpWartosci.Cols;

                po.Opis = Lang("KonwertowanieListyFiltrow");
                if (!GenerujSekcjeFiltrow(po)) return Clean(po);

                po.Opis = Lang("KonwertowanieNaglowkowWierszy");
                if (!GenerujSekcjeNaglowkowWierszy(po, true, true)) return Clean(po);

                po.Opis = Lang("KonwertowanieNaglowkowKolumn");
                if (!GenerujSekcjeNaglowkowKolumn(po, true, true)) return Clean(po);

                po.Opis = Lang("PrzygotowanieDoKonwertowaniaObszaruDanych");
                // This must run after both header sections, because it reads the row and column
                // header lists they leave behind.
                if (!GenerujSekcjeDanych(po)) return Clean(po);

                // The sheet is written only after every buffer has been built, so a failure in any
                // earlier stage leaves the workbook without a half-filled report.
                UtworzArkusz();

                ModulStartowy.Connector.ScreenUpdating(true);
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown; the caller just gets Clean's result.
                Lib.Log.Add(GetType(), Lib.LogObjects.Kategoria.Error, "Wystąpił błąd podczas zamieniania tabeli na raport", e);
                return Clean(po);
            }
            po.Close();

            return true;
        }

        /// <summary>
        /// Builds buforFiltrow with the same shape as the filter area. A cell recognised as a pivot
        /// element gets an ELEMENT formula, and its position on the target sheet (shifted by
        /// dxRow/dxCol) is recorded in WartosciFiltrow. Any other cell keeps its displayed value.
        /// When there is no filter area, buforFiltrow is not assigned and the method still returns
        /// true.
        /// </summary>
        private bool GenerujSekcjeFiltrow(PostepOperacji po)
        {
            if (otpFiltry != null)
            {
                buforFiltrow = new object[otpFiltry.Rows, otpFiltry.Cols];

                for (int i = 0; i < otpFiltry.Rows; i++)
                    for (int j = 0; j < otpFiltry.Cols; j++)
                    {
                        // A result of -1 means the cell is treated as plain content and copied as
                        // is.
                        int row = ModulStartowy.Connector.CzyKomorkaZawieraElementTabeliPrzestawnej(pivotWorksheet, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpFiltry.Row + i, otpFiltry.Col + j));
                        if (row != -1)
                        {
                            #region Obszar filtrow

                            string nazwa = ModulStartowy.Connector.GetPivotPageItemUnqName(ModulStartowy.Connector.GetRange(pivotWorkbook, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpFiltry.Row + i, otpFiltry.Col + j)));
                            
                            // This object is used only for its dimension and attribute names when
                            // picking the formula; the entry that is kept is created separately
                            // below.
                            WartoscKostki w = new WartoscKostki(otpFiltry.Row + i + dxRow, otpFiltry.Col + 1 + dxCol, nazwa);

                            // For a model with versioned measures, the version dimension (matched
                            // without regard to case) always gets a formula, without looking for a
                            // matching dimension.
                            if (model.PosiadaWersjonowanieMiar && w.NazwaWymiaru.ToLower() == "wersja")
                            {
                                buforFiltrow[i, j] = string.Format("=ELEMENT(\"{0}\";\"{1}\")", zrodlo, nazwa);
                            }
                            else if (!model.PosiadaWersjonowanieMiar || w.NazwaWymiaru != "Aktualna")
                            {
                                // A formula is written only when the cell's dimension or attribute
                                // matches some model dimension or the business-model name;
                                // otherwise the cell stays null.
                                foreach (Wymiar w1 in model.Wymiary)
                                    if (w.NazwaWymiaru == w1.NazwaSQL || w.NazwaAtrybutu == w1.AtrybutWymiaru.Nazwa ||
                                                w.NazwaWymiaru == model.ModelBiznesowy.NazwaModeluBiznesowego || w.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                                    {
                                        AtrybutWymiaru apw = w1.AtrybutWymiaru;
                                        if (w.ListaWartosci.Count > 1)
                                            for (int k = 1; k < w.ListaWartosci.Count; k++)
                                                apw = apw != null && apw.AtrybutPodrzedny != null ? apw.AtrybutPodrzedny : null;

                                        buforFiltrow[i, j] = string.Format("=ELEMENT(\"{0}\";\"{1}\")", zrodlo, nazwa);
                                    }
                            }

                            // Every element cell is recorded, including ones left without a
                            // formula. Each entry adds one reference to every MIARAE formula and
                            // counts as one filtered dimension in GenerujSekcjeDanych.
                            WartosciFiltrow.Add(new WartoscKostki(otpFiltry.Row + i + dxRow, otpFiltry.Col + j + dxCol, nazwa, (Model)null));
                            #endregion
                        }
                        else
                        {
                            // Dane is indexed from 1 in both directions, hence the +1 offsets.
                            buforFiltrow[i, j] = ((object[,])otpFiltry.Dane)[i + 1, j + 1];
                        }
                        // The guard keeps Value within Maximum even if more cells are visited than
                        // were counted.
                        if (po.Value < po.Maximum) po.Value += 1;
                        po.Refresh();
                    }
            }
            return true;
        }

        /// <summary>
        /// miary records the measure name for each data cell, and GenerujPodsumowania reads it
        /// after the main loop. Cells that get no formula are filled at the end from the pivot's
        /// displayed values.
        /// </summary>
        private bool GenerujSekcjeDanych(PostepOperacji po)
        {
            string[,] miary = new string[otpWartosci.Rows, otpWartosci.Cols];

            // These fill wartosciWierszowe keyed by data-row index and wartosciKolumnowe keyed by
            // data-column index, which the loop below reads for each cell.
            if (!ZbudujListeAtrybutowWWierszach()) return false;
            if (!ZbudujListeAtrybutowWKolumnach()) return false;

            po.Opis = Lang("KonwertowanieObszaruDanych");

            // Captures the measure name from a unique name such as [Measures].[Sales], giving
            // Sales; any other name makes the cell a plain copy.
            Regex regMiara = new Regex(@"^\[Measures\]\.\[(.+)\]$", RegexOptions.Compiled);

            if (otpWartosci != null)
            {
                #region Transformuj obszar danych (dodaj filtry oraz listy wierszy i kolumn do obliczen)
                buforWartosci = new object[otpWartosci.Rows, otpWartosci.Cols];
                for (int i = 0; i < otpWartosci.Rows; i++)
                    for (int j = 0; j < otpWartosci.Cols; j++)
                    {
                        string nazwa = ModulStartowy.Connector.GetPivotItemUnqName(ModulStartowy.Connector.GetRange(pivotWorkbook, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpWartosci.Row + i, otpWartosci.Col + j)));

                        Match regMiaraMatch = nazwa == null ? null : regMiara.Match(nazwa);

                        if (regMiaraMatch != null && regMiaraMatch.Success)
                        {
                            miary[i, j] = regMiaraMatch.Groups[1].Value;

                            #region Zlicz ile wymiarow zostalo filtrowanych

                            // Holds the deepest business-model member on this cell's row or
                            // column. When both have one, the column's value wins because it is
                            // searched second.
                            string nazwaAW = null;


                            if (!model.ModelBiznesowyNiewykorzystywany)
                            {
                                if (wartosciWierszowe.ContainsKey(i) && wartosciWierszowe[i] != null)
                                    foreach (WartoscKostki w in wartosciWierszowe[i])
                                        if (w.NazwaAtrybutu != "Measures" && w.NazwaAtrybutu != null)
                                            if (w.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                                            {
                                                nazwaAW = w.ListaWartosci[w.ListaWartosci.Count - 1];
                                                break;
                                            }


                                if (wartosciKolumnowe.ContainsKey(j) && wartosciKolumnowe[j] != null)
                                    foreach (WartoscKostki w in wartosciKolumnowe[j])
                                        if (w.NazwaAtrybutu != "Measures" && w.NazwaAtrybutu != null)
                                            if (w.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                                            {
                                                nazwaAW = w.ListaWartosci[w.ListaWartosci.Count - 1];
                                                break;
                                            }
                            }

                            // Counts one filtered dimension per filter entry plus one per header
                            // entry on this cell's row and column.
                            int iloscFiltrowanychWymiarow = WartosciFiltrow.Count +
                                ((wartosciWierszowe.ContainsKey(i) && wartosciWierszowe[i] != null) ? wartosciWierszowe[i].Count : 0) +
                                ((wartosciKolumnowe.ContainsKey(j) && wartosciKolumnowe[j] != null) ? wartosciKolumnowe[j].Count : 0);

                            // The available levels are the sum of all dimension levels, plus one
                            // for the business model when it is used and one for versioning.
                            // Example: dimensions with 3 and 2 levels, plus both extras, give 7.
                            // Two filters, three row entries and two column entries also give 7
                            // and pass, while eight entries would fail.
                            int calkowitaIloscPoziomow = 0;
                            foreach (Wymiar w in model.Wymiary)
                                calkowitaIloscPoziomow += w.IloscPoziomow;

                            if (!model.ModelBiznesowyNiewykorzystywany)
                                calkowitaIloscPoziomow++;
                            if (model.PosiadaWersjonowanieMiar)
                                calkowitaIloscPoziomow++;

                            // A cell qualifies only if the level count fits and, when the business
                            // model is used, a business-model member was found for it.
                            bool isOK = (model.ModelBiznesowyNiewykorzystywany || nazwaAW != null) && (calkowitaIloscPoziomow >= iloscFiltrowanychWymiarow);

                            ModelBiznesowyObiekt mbo = null;

                            if (isOK && !model.ModelBiznesowyNiewykorzystywany)
                            {
                                mbo = model.ZnadzObiektModeluBiznesowegoRekurencyjnie(null, nazwaAW);

                                // jest becomes true when the member appears in any business-model
                                // header list on the sheet as a non-last element, that is, as the
                                // parent of a deeper member shown. The breaks leave only the inner
                                // loops.
                                bool jest = false;

                                foreach (List<WartoscKostki> la in wartosciWierszowe.Values)
                                    foreach (WartoscKostki w in la)
                                        if (w.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                                            if (w.ListaWartosci.Contains(mbo.Wartosc) && w.ListaWartosci.IndexOf(mbo.Wartosc) < w.ListaWartosci.Count - 1)
                                            {
                                                jest = true;
                                                break;
                                            }

                                foreach (List<WartoscKostki> la in wartosciKolumnowe.Values)
                                    foreach (WartoscKostki w in la)
                                        if (w.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                                            if (w.ListaWartosci.Contains(mbo.Wartosc) && w.ListaWartosci.IndexOf(mbo.Wartosc) < w.ListaWartosci.Count - 1)
                                            {
                                                jest = true;
                                                break;
                                            }

                                // In that case the cell still qualifies only if the member has no
                                // child objects.
                                isOK = !jest || (mbo != null && mbo.ObiektyPodrzedne.Count == 0);
                            }

                            // A cell that fails the checks stays null here and is later filled
                            // from the pivot's own value, unless GenerujPodsumowania sets it.
                            if (isOK)
                            {
                                StringBuilder sb = new StringBuilder();
                                sb.AppendFormat("=MIARAE(\"{0}\";\"{1}\"", nazwaZrodla, regMiaraMatch.Groups[1].Value);

                                foreach (WartoscKostki w in WartosciFiltrow)
                                    sb.AppendFormat(";{0}", "$" + ExcelAddress.ToColumnName(w.Col) + "$" + w.Row.ToString());

                                if (wartosciWierszowe.ContainsKey(i) && wartosciWierszowe[i] != null)
                                    foreach (WartoscKostki w in wartosciWierszowe[i])
                                        sb.AppendFormat(";{0}", "$" + ExcelAddress.ToColumnName(w.Col) + w.Row.ToString());

                                if (wartosciKolumnowe.ContainsKey(j) && wartosciKolumnowe[j] != null)
                                    foreach (WartoscKostki k in wartosciKolumnowe[j])
                                        sb.AppendFormat(";{0}", ExcelAddress.ToColumnName(k.Col) + "$" + k.Row.ToString());

                                sb.Append(")");

                                buforWartosci[i, j] = sb.ToString();
                            }
                            #endregion
                        }
                        else
                        {
                            // Cells that are not measures keep the pivot's displayed content.
                            buforWartosci[i, j] = ((object[,])otpWartosci.Dane)[i + 1, j + 1];
                        }
                        if (po.Value < po.Maximum) po.Value += 1;
                        po.Refresh();
                    }
                #endregion
            }

            //Zbuduj podsumowania

            buforWartosci = GenerujPodsumowania(miary, true);

            #region Przepisz dane na lokacjach nie bedacych wynikiem obliczen
            // This pass runs after the summaries so that it does not overwrite them, and it fills
            // any still-empty cell with the pivot's displayed value.
            for (int i = 0; i < otpWartosci.Rows; i++)
                for (int j = 0; j < otpWartosci.Cols; j++)
                    if (buforWartosci[i, j] == null && ((object[,])otpWartosci.Dane)[i + 1, j + 1] != null)
                        buforWartosci[i, j] = ((object[,])otpWartosci.Dane)[i + 1, j + 1];
            #endregion

            return true;
        }

        /// <summary>
        /// Adds a sheet and copies the format of each area from the pivot sheet before writing its
        /// buffer. Each area keeps its size, shifted by dxRow/dxCol, so the addresses stored in
        /// WartosciFiltrow and used in the formulas match the new sheet.
        /// </summary>
        private bool UtworzArkusz()
        {
            ModulStartowy.Connector.AddWorksheet(pivotWorkbook);
            // This name is saved so that the same sheet can be made active again after writing.
            string rozlozenieKolumnOk = ModulStartowy.Connector.GetWorkSheetName(ModulStartowy.Connector.GetActiveWorkSheet());

            object ws = ModulStartowy.Connector.GetActiveWorkSheet();
            string wsname = ModulStartowy.Connector.GetWorkSheetName(ws);

            if (otpFiltry != null)
            {
                // A text value with a leading zero, such as 007, gets an apostrophe prefix so that
                // the worksheet keeps it as text. Decimals like 0,5 or 0.5 and a bare 0 are left
                // as numbers.
                for (int i = 0; i < otpFiltry.Rows; i++)
                    for (int j = 0; j < otpFiltry.Cols; j++)
                        if (buforFiltrow[i, j] != null && buforFiltrow[i, j].ToString().StartsWith("0") &&
                            !buforFiltrow[i, j].ToString().StartsWith("0,") && !buforFiltrow[i, j].ToString().StartsWith("0.") &&
                            buforFiltrow[i, j].ToString().Trim() != "0") buforFiltrow[i, j] = "'" + buforFiltrow[i, j];

                // Formats are copied before values so that the written values take on the pivot
                // area's number formats.
                ModulStartowy.Connector.CopyCellFormat(ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpFiltry.Row, otpFiltry.Col, otpFiltry.Rows, otpFiltry.Cols)), ModulStartowy.Connector.GetRange(ws, new ExcelArea(ModulStartowy.Connector.RCNames, wsname, otpFiltry.Row + dxRow, otpFiltry.Col + dxCol, otpFiltry.Rows, otpFiltry.Cols)));
                ModulStartowy.Connector.SetValuesWorksheet(ws, new ExcelArea(ModulStartowy.Connector.RCNames, wsname,
                    otpFiltry.Row + dxRow, otpFiltry.Col + dxCol, otpFiltry.Rows, otpFiltry.Cols), buforFiltrow);
            }

            if (otpWiersze != null)
            {
                // buforWierszy and buforKolumn are filled by the header methods that Zamien calls
                // before this method.
                ModulStartowy.Connector.CopyCellFormat(ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpWiersze.Row, otpWiersze.Col, otpWiersze.Rows, otpWiersze.Cols)), ModulStartowy.Connector.GetRange(ws, new ExcelArea(ModulStartowy.Connector.RCNames, wsname, otpWiersze.Row + dxRow, otpWiersze.Col + dxCol, otpWiersze.Rows, otpWiersze.Cols)));
                ModulStartowy.Connector.SetValuesWorksheet(ws, new ExcelArea(ModulStartowy.Connector.RCNames, wsname,
                    otpWiersze.Row + dxRow, otpWiersze.Col + dxCol, otpWiersze.Rows, otpWiersze.Cols), buforWierszy);
            }

            if (otpKolumny != null)
            {
                ModulStartowy.Connector.CopyCellFormat(ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpKolumny.Row, otpKolumny.Col, otpKolumny.Rows, otpKolumny.Cols)), ModulStartowy.Connector.GetRange(ws, new ExcelArea(ModulStartowy.Connector.RCNames, wsname, otpKolumny.Row + dxRow, otpKolumny.Col + dxCol, otpKolumny.Rows, otpKolumny.Cols)));
                ModulStartowy.Connector.SetValuesWorksheet(ws, new ExcelArea(ModulStartowy.Connector.RCNames, wsname,
                    otpKolumny.Row + dxRow, otpKolumny.Col + dxCol, otpKolumny.Rows, otpKolumny.Cols), buforKolumn);
            }

            // The values area is written unconditionally, since Zamien always counts it as
            // present.
            ModulStartowy.Connector.CopyCellFormat(ModulStartowy.Connector.GetRange(pivotWorksheet, new ExcelArea(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpWartosci.Row, otpWartosci.Col, otpWartosci.Rows, otpWartosci.Cols)), ModulStartowy.Connector.GetRange(ws, new ExcelArea(ModulStartowy.Connector.RCNames, wsname, otpWartosci.Row + dxRow, otpWartosci.Col + dxCol, otpWartosci.Rows, otpWartosci.Cols)));
            ModulStartowy.Connector.SetValuesWorksheet(ws, new ExcelArea(ModulStartowy.Connector.RCNames, wsname,
                otpWartosci.Row + dxRow, otpWartosci.Col + dxCol, otpWartosci.Rows, otpWartosci.Cols), buforWartosci);



            ModulStartowy.Connector.SetActiveWorkSheet(pivotWorkbook, rozlozenieKolumnOk);

            return true;
        }
    }
}
