/*
 * Imports the rows of the active worksheet into the database of the model that an import-assistant
 * form maps to that sheet. Importuj runs four stages in order, and each runs only if the one
 * before it succeeded: find the form and model, load the model's elements and permissions, check
 * the named-range mapping and every data row in pages of 100, and then save. Validation puts rows
 * into goodRows or badRows, keyed by sheet row number. Saving resolves business-model and
 * dimension-attribute identifiers through caches, combines measure values that share the same key,
 * and writes each row. The import ends with optional OLAP cube processing and a summary dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MireMex.Managers;
using MireMex.Model.Struktura;
using MireMex.Model.Struktura.Uprawnienia.Menadzer;

namespace MireMex.Model.AsystentImportu
{
    /// <summary>
    /// All working state lives in instance fields: each stage reads what the stages before it
    /// stored, and nothing here clears them between stages.
    /// </summary>
    class AsystentImportu_ImportFormatki : MultilangClass
    {
        /// <summary>
        /// Filled only when the model has permission control, and read only inside InicjujModel.
        /// </summary>
        private AutentykacjaUzytkownik UZYTKOWNIK;
        /// <summary>
        /// Group permissions of the current user. The measure-write check and the leaf-attribute
        /// check read them, and both run only when PosiadaKontroleUprawnien is set, which is the
        /// same condition under which this field is filled.
        /// </summary>
        private UprawnieniaGrupy UPRAWNIENIA;

        /// <summary>
        /// The active workbook, its active sheet and that sheet's name, captured by
        /// PobierzImportowanyModel. The sheet name is part of every named-range key built below.
        /// </summary>
        private object workbook;
        private object worksheet;
        private string worksheetName;
        private Model model;
        /// <summary>
        /// Key under which a row's version number goes into its attribute-identifier dictionary,
        /// and the same key that the aggregation step looks up. It is created once in InicjujModel.
        /// </summary>
        private AtrybutWymiaru awWersja;

        /// <summary>
        /// Sheet row number mapped to the row's cell values, in the fixed layout built by
        /// TestujDaneArkusza_TestujWiersz_UtworzDaneWiersza.
        /// </summary>
        private Dictionary<int, object[]> goodRows = new Dictionary<int, object[]>();
        /// <summary>
        /// Sheet row number mapped to the description of the first check the row failed.
        /// </summary>
        private Dictionary<int, string> badRows = new Dictionary<int, string>();

        /// <summary>
        /// Business-model cell text mapped to its identifier. A lookup that fails (int.MinValue) is
        /// cached too, so the same text is never looked up twice.
        /// </summary>
        private Dictionary<string, int> cacheModeluBiznesowego = new Dictionary<string, int>();
        /// <summary>
        /// Attribute SQL name, then parent identifier (int.MinValue for the top attribute), then
        /// value text, mapped to the attribute value identifier. The parent level keeps equal texts
        /// under different parents apart.
        /// </summary>
        private Dictionary<string, Dictionary<int, Dictionary<string, int>>> cacheWymiarow = new Dictionary<string, Dictionary<int, Dictionary<string, int>>>();

        /// <summary>
        /// Business-model identifier mapped to a tree of running aggregates, descending by each
        /// dimension's leaf identifier and then by version.
        /// </summary>
        Dictionary<int, AsystentImportu_Agregat> agregatMiar = new Dictionary<int, AsystentImportu_Agregat>();

        /// <summary>
        /// Position of a row in the enumeration of goodRows mapped to { business-model id,
        /// attribute-id dictionary, index of the row's first measure column }. Rows that fail
        /// identifier resolution have no entry here.
        /// </summary>
        Dictionary<int, object[]> identyfikatoryWiersza = new Dictionary<int, object[]>();
        /// <summary>
        /// Rebuilt as a new dictionary for every row, so each entry stored in identyfikatoryWiersza
        /// keeps its own instance.
        /// </summary>
        Dictionary<AtrybutWymiaru, int> identyfikatoryAtrybotowWymiaru = new Dictionary<AtrybutWymiaru,int>();

        /// <summary>
        /// Konstruktor obiektu odpowiedzialnego za import danych ze skoroszytu do bazy danych.
        /// </summary>
        public AsystentImportu_ImportFormatki() { }
        
        /// <summary>
        /// Metoda wykonuje import danych.
        /// </summary>
        /// <returns>true - w przypadku pozytywnego zakoñczenia operacji; false - w przypadku wyst¹pienia b³êdów</returns>
        public bool Importuj() 
        {
            // The && chain stops at the first stage that returns false. The column count is
            // evaluated only after InicjujModel has succeeded, because it reads the loaded model.
            return PobierzImportowanyModel() &&
                   InicjujModel() &&
                   TestujDaneArkusza(ObliczIloscKolumnWFormatceImportowej()) &&
                   ZapiszDaneArkusza();
        }

        private bool PobierzImportowanyModel()
        {
            // The import always works on whichever workbook and sheet are active when Importuj is
            // called.
            workbook = ModulStartowy.Connector.GetActiveWorkBook();
            worksheet = ModulStartowy.Connector.GetActiveWorkSheet();
            worksheetName = ModulStartowy.Connector.GetWorkSheetName(worksheet);

            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu _ds = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);
            // A workbook with no import-assistant forms cannot be imported from.
            if (_ds.FormularzeAsystentaImportu.Count == 0)
            {
                Lib.Komunikaty.ShowError(Lang("BrakFormularzyAsystentaImportu"));
                return false;
            }

            MireMex.Model.DaneSkoroszytu.FormularzAsystentaImportu ai = null;
            // Sheet names are compared case-insensitively and with surrounding whitespace trimmed.
            // The loop does not stop at a match, so if several forms match, the last one wins.
            foreach (MireMex.Model.DaneSkoroszytu.FormularzAsystentaImportu _ai in _ds.FormularzeAsystentaImportu) 
                if (_ai.NazwaArkusza.ToLower().Trim() == worksheetName.ToLower().Trim()) ai = _ai;
            if (ai == null) 
            {
                Lib.Komunikaty.ShowError(Lang("AktywnyArkuszNieMaAsystentaImportu"));
                return false;
            }

            // Loads the model from the server and identifier stored in the form. A null result
            // ends the import with an error.
            model = MenadzerModelu.Instance.PobierzModel(ai.ZmapowanyModel.SerwerDanych, ai.ZmapowanyModel.Identyfikator);
            if (model == null)
            {
                Lib.Komunikaty.ShowError(Lang("NieUdaloSieOdczytacModeluFormularzaAsystentaImportu"));
                return false;
            }

            return true;
        }

        private bool InicjujModel()
        {
            // Both element lists are loaded before any row is checked against them.
            model.OdczytajElementyAtrybutowWymiarow();
            model.OdczytajElementyModeluBiznesowego();

            // A numeric attribute named "wersja" that is built here instead of being taken from
            // model.Wymiary.
            awWersja = new AtrybutWymiaru(model, null, "wersja", TypWartosci.twLiczba, false, false);

            // Without permission control no user or permissions are loaded. With it, a missing
            // user or missing permissions stop the import.
            if (model.PosiadaKontroleUprawnien)
            {
                UZYTKOWNIK = MenadzerAutentykacji.Instance.PobierzUzytkownika(model.SerwerDanych, model.NazwaSQLBazy);
                if (UZYTKOWNIK == null) return false;

                UPRAWNIENIA = MenadzerUprawnien.Instance.PobierzUprawnienia(model.SerwerDanych, model.NazwaSQLBazy, UZYTKOWNIK.Grupa.Nazwa);
                return UPRAWNIENIA != null;
            }
            else
                return true;
        }

        private int ObliczIloscKolumnWFormatceImportowej()
        {
            // The column count is measures + 1 for the business model + every attribute in every
            // dimension chain + 1 for the version. For example, 3 measures, a business model, two
            // dimensions with 2 and 1 attributes, and versioning give 3 + 1 + 3 + 1 = 8.
            int rezultat = model.MiaryFizyczne.Count + (model.ModelBiznesowyNiewykorzystywany ? 0 : 1);// pole modelu biznesowego oraz miary fizyczne

            foreach (Wymiar wymiar in model.Wymiary) // atrybuty wymiarów
            {
                // Walks the chain from the dimension's top attribute down through AtrybutPodrzedny
                // until it reaches the leaf.
                for (AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                {
                    rezultat++;
                }
            }

            if(model.PosiadaWersjonowanieMiar) rezultat++; // kolumna z wersj¹ bie¿¹c¹ miar
            
            return rezultat;
        }

        private bool TestujPoprawnoscMapowania(Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, ref int maksymalnyIndeksKolumny)
        {
            // The checks run in a fixed order and stop at the first failure, so only one error
            // message is shown. Each check raises maksymalnyIndeksKolumny to the highest mapped
            // column it sees.
            bool result = true;

            if (!TestujPoprawnoscMapowaniaModeluBiznesowego(listaZdefiniowanychNazw, ref maksymalnyIndeksKolumny)) result = false;
            if (result && !TestujPoprawnoscMapowaniaWymiarow(listaZdefiniowanychNazw, ref maksymalnyIndeksKolumny)) result = false;
            if (result && !TestujPoprawnoscMapowaniaWersji(listaZdefiniowanychNazw, ref maksymalnyIndeksKolumny)) result = false;
            if (result && !TestujPoprawnoscMapowaniaMiar(listaZdefiniowanychNazw, ref maksymalnyIndeksKolumny)) result = false;

            return result;
        }

        private bool TestujPoprawnoscMapowaniaModeluBiznesowego(Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, ref int maksymalnyIndeksKolumny)
        {
            if (!model.ModelBiznesowyNiewykorzystywany)
            {
                // Named ranges follow the pattern "_IxdavelAI_" + the sheet's SQL name + "_" + the
                // column's SQL name. The business model column uses the suffix "__model".
                if (!listaZdefiniowanychNazw.ContainsKey("_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "__model"))
                {
                    Lib.Komunikaty.ShowError(Lang("BrakKolumnyModeluBiznesowego"));
                    return false;
                }

                ExcelConnector.ExcelAddress adresyKomorkiModeluBiznesowego = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "__model"];
                // Keeps the larger of the current maximum and this range's column. The page read
                // later spans columns 1 up to this maximum.
                maksymalnyIndeksKolumny = maksymalnyIndeksKolumny < adresyKomorkiModeluBiznesowego.Column ? adresyKomorkiModeluBiznesowego.Column : maksymalnyIndeksKolumny;
            }

            return true;
        }

        private bool TestujPoprawnoscMapowaniaWymiarow(Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, ref int maksymalnyIndeksKolumny)
        {
            foreach (Wymiar wymiar in model.Wymiary)
            {
                for (AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                {
                    // Every attribute of every chain, not only the leaf, needs its own named
                    // range.
                    if (!listaZdefiniowanychNazw.ContainsKey("_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_" + atrybut.NazwaSQL))
                    {
                        Lib.Komunikaty.ShowError(Lang("BrakKolumnyAtrybutu", new object[] { atrybut.Nazwa }));
                        return false;
                    }

                    ExcelConnector.ExcelAddress adresyAtrybutWymiaru = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_" + atrybut.NazwaSQL];
                    maksymalnyIndeksKolumny = maksymalnyIndeksKolumny < adresyAtrybutWymiaru.Column ? adresyAtrybutWymiaru.Column : maksymalnyIndeksKolumny;
                }
            }

            return true;
        }

        

        private bool TestujPoprawnoscMapowaniaWersji(Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, ref int maksymalnyIndeksKolumny)
        {
            if (model.PosiadaWersjonowanieMiar)
            {
                if (!listaZdefiniowanychNazw.ContainsKey("_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_wersja"))
                {
                    // Reuses the attribute-column error message, passing the literal name of the
                    // version column.
                    Lib.Komunikaty.ShowError(Lang("BrakKolumnyAtrybutu", new string[] { "wersja" }));
                    return false;
                }

                ExcelConnector.ExcelAddress adresyKomorkiWersji = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_wersja"];
                maksymalnyIndeksKolumny = maksymalnyIndeksKolumny < adresyKomorkiWersji.Column ? adresyKomorkiWersji.Column : maksymalnyIndeksKolumny;
            }

            return true;
        }

        private bool TestujPoprawnoscMapowaniaMiar(Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, ref int maksymalnyIndeksKolumny)
        {
            foreach (Measure miara in model.MiaryFizyczne)
            {
                // Each physical measure needs its own named range, and the first missing one is
                // reported.
                if (!listaZdefiniowanychNazw.ContainsKey("_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_" + miara.NazwaSQL))
                {
                    Lib.Komunikaty.ShowError(Lang("BrakKolumnyMiary", new string[] { miara.Nazwa }));
                    return false;
                }

                ExcelConnector.ExcelAddress adresyKomorkiMiary = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_" + miara.NazwaSQL];
                maksymalnyIndeksKolumny = maksymalnyIndeksKolumny < adresyKomorkiMiary.Column ? adresyKomorkiMiary.Column : maksymalnyIndeksKolumny;
            }

            return true;
        }

        private bool TestujDaneArkusza(int iloscKolumn)
        {
            // Maximum is 0 until the page count is known, which happens after the mapping check.
            ExcelConnector.PostepOperacji po = new ExcelConnector.PostepOperacji();
            po.Opis = Lang("AnalizowaniePoprawnosciDanychWArkuszu");            
            po.Minimum = 0;
            po.Maximum = 0;
            po.Value = 0;
            po.Show();
            
            Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw = ModulStartowy.Connector.Names_GetList(workbook);
            // Starts at -1 so that the first real column always replaces it.
            int maksymalnyIndeksKolumny = -1;

            // sprawdzenie poprawnoœci mapowania skoroszytu z aplikacj¹
            if (!TestujPoprawnoscMapowania(listaZdefiniowanychNazw, ref maksymalnyIndeksKolumny))
            {
                // The progress window is closed on this early exit as well as at the normal end.
                po.Close();
                return false;
            }

            // inicjalizacja tablicy do przechowywania drzew wartoœci atrybutów wymiarów
            object[][][] tablicaWymiarow = TestujDaneArkusza_UtworzTabliceAtrybutowWymiarow();

            // sprawdzanie i analizowanie zawartoœci arkusza
            if (((global::Serwery.ISerwerDanych)model.SerwerDanych).Polaczony(model.NazwaSQLBazy) || ((global::Serwery.ISerwerDanych)model.SerwerDanych).Polacz(model.NazwaSQLBazy))
            {
                // This point is reached only when the model's database was already connected or
                // Polacz succeeded. Otherwise the loop is skipped and the method still returns
                // true, with goodRows and badRows left empty.
                ExcelConnector.ExcelArea obszarDanychArkusza = ModulStartowy.Connector.GetUsedRange(worksheet);

                // Row 1 holds headers, so data starts at sheet row 2 and the used row count minus
                // one is split into pages of 100. For example, 251 used rows give 250 data rows:
                // pomA = 2, pomB = 1, so 3 pages. With 201 rows there are 2 pages, and with 1 row
                // there are none.
                int stronaPoczatek = 2;
                int pomA = (obszarDanychArkusza.Rows - 1) / 100;
                int pomB = ((obszarDanychArkusza.Rows - 1) % 100) == 0 ? 0 : 1;
                int stronyIlosc = pomA + pomB;

                po.Maximum = stronyIlosc;
                po.Refresh();
                Application.DoEvents();

                for (int stronaIndeks = 0; stronaIndeks < stronyIlosc; stronaIndeks++)
                {
                    // Every page has 100 rows except the last one when there is a remainder: for
                    // 250 data rows the third page has 50.
                    int pomC = (stronaIndeks != (stronyIlosc - 1) || pomB == 0) ? 100 : (obszarDanychArkusza.Rows - 1) % 100;
                    // The page starts at column 1, so a named range's Column value can index
                    // pageData directly. The indexes of the returned array start at 1.
                    object[,] pageData = ModulStartowy.Connector.GetValuesWorksheet(worksheet, new ExcelConnector.ExcelArea(ModulStartowy.Connector.RCNames, worksheetName, stronaPoczatek, 1, pomC, maksymalnyIndeksKolumny));
                    for (int indeksWierszaWStronie = 1; indeksWierszaWStronie <= pomC; indeksWierszaWStronie++)
                    {
                        // stronaPoczatek is advanced after each row, so it holds the sheet row
                        // number passed as the key and is the first row of the next page once the
                        // inner loop ends.
                        TestujDaneArkusza_TestujWiersz(iloscKolumn, listaZdefiniowanychNazw, tablicaWymiarow, pageData, stronaPoczatek, indeksWierszaWStronie);
                        stronaPoczatek++;
                    }

                    po.Value += 1;
                    // The displayed number is pages × 100, so after the last page it can be higher
                    // than the real row count (300 for 250 rows).
                    po.Opis = Lang("AnalizowaniePoprawnosciDanychWArkuszuWiersz", new string[] { Lib.Conv.ToString(po.Value * 100) });
                    po.Refresh();
                    Application.DoEvents();
                }

                // zakoñczenie pracy z serwerem
                ((global::Serwery.ISerwer)model.SerwerDanych).Rozlacz();
            }

            po.Close();
            return true;
        }
        
        private object[][][] TestujDaneArkusza_UtworzTabliceAtrybutowWymiarow()
        {
            // One slot per dimension, plus a final slot for the version when measures are
            // versioned. Each slot holds [attribute, value] pairs in chain order, from top to
            // leaf.
            object[][][] tablicaWymiarow = new object[model.Wymiary.Count + (model.PosiadaWersjonowanieMiar ? 1 : 0)][][];
            for (int wymiarIndeks = 0; wymiarIndeks < model.Wymiary.Count; wymiarIndeks++)
            {
                int atrybutIndeks = 0;
                for (AtrybutWymiaru atrybut = model.Wymiary[wymiarIndeks].AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                {
                    atrybutIndeks++;
                }
                // The first pass only counts the chain so the inner array can be sized. The second
                // pass fills it.
                tablicaWymiarow[wymiarIndeks] = new object[atrybutIndeks][];

                atrybutIndeks = 0;
                for (AtrybutWymiaru atrybut = model.Wymiary[wymiarIndeks].AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                {
                    object[] row = new object[2];
                    row[0] = atrybut;
                    row[1] = null;
                    tablicaWymiarow[wymiarIndeks][atrybutIndeks] = row;
                    atrybutIndeks++;
                }
            }
            
            if(model.PosiadaWersjonowanieMiar)
            {
                // The version slot has exactly one pair. Its attribute is a new "wersja" instance,
                // separate from awWersja.
                tablicaWymiarow[tablicaWymiarow.Length - 1] = new object[1][];
            
                object[] row = new object[2];
                row[0] = new AtrybutWymiaru(model, null, "wersja", TypWartosci.twLiczba, false, false);
                row[1] = null;
                tablicaWymiarow[tablicaWymiarow.Length - 1][0] = row;
            }

            return tablicaWymiarow;
        }
        
        private void TestujDaneArkusza_TestujWiersz(int iloscKolumn, Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, object[][][] tablicaWymiarow, object[,] pageData, int nrWierszaArkusza, int nrWierszaStrony)
        {
            // 1. Testowanie wiersza pod k¹tem poprawnoœci danych
            string opisBledu = "";
            // A row with an empty first sheet column fails before any other check runs, so it goes
            // to badRows with an empty description.
            bool wierszJestPoprawny = pageData[nrWierszaStrony, 1] != null && pageData[nrWierszaStrony, 1] != Type.Missing &&
                                      TestujDaneArkusza_TestujWiersz_PoprawnaWartosciModeluBiznesowego(listaZdefiniowanychNazw, pageData, nrWierszaStrony, ref opisBledu);
            if (wierszJestPoprawny)
            {
                wierszJestPoprawny = TestujDaneArkusza_TestujWiersz_PoprawnieZmapowaneWymiary(listaZdefiniowanychNazw, tablicaWymiarow, pageData, nrWierszaStrony, ref opisBledu);
                if (wierszJestPoprawny)
                    wierszJestPoprawny = TestujDaneArkusza_TestujWiersz_PoprawnieZmapowaneMiary(listaZdefiniowanychNazw, pageData, nrWierszaStrony, ref opisBledu);
            }

            // The version check runs only for global versioning and only after the dimension
            // check, because it reads the values that check put into tablicaWymiarow.
            if (wierszJestPoprawny && model.PosiadaWersjonowanieMiar && model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                wierszJestPoprawny = TestujDaneArkusza_TestujWiersz_PoprawnaWersjaMiar(listaZdefiniowanychNazw, tablicaWymiarow, pageData, nrWierszaStrony, ref opisBledu);

            // 2. Jeœli dane poprawne dodanie wiersza do obiektu przechowiuj¹cego poprawne wiersze (goodRows)
            //    W przeciwnym przypadku dodanie wiersza do obiektu przechowiuj¹cego wiersze z b³êdami (badRows)
            if (wierszJestPoprawny) goodRows.Add(nrWierszaArkusza, TestujDaneArkusza_TestujWiersz_UtworzDaneWiersza(iloscKolumn, listaZdefiniowanychNazw, pageData, nrWierszaStrony));
            else badRows.Add(nrWierszaArkusza, opisBledu);
        }
        
        private void TestujDaneArkusza_TestujWiersz_PrzypiszDoTablicyAtrybutowWymiarowWartosciWiersza(Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, object[][][] tablicaWymiarow, object[,] pageData, int nrWierszaStrony)
        {
            int wymiarIndeks = 0;
            int atrybutIndeks = 0;

            AtrybutWymiaru atrybut;
            ExcelConnector.ExcelAddress adresyAtrybutu;

            // Visits every [dimension][attribute] pair in order and moves to the next dimension
            // after its last attribute. The loop ends when wymiarIndeks reaches the array length,
            // so every slot, including the version slot, gets a value from this row.
            while (wymiarIndeks < tablicaWymiarow.Length || (wymiarIndeks == tablicaWymiarow.Length - 1 && atrybutIndeks < tablicaWymiarow[wymiarIndeks].Length - 1))
            {
                atrybut = (AtrybutWymiaru)tablicaWymiarow[wymiarIndeks][atrybutIndeks][0];
                adresyAtrybutu = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_" + atrybut.NazwaSQL];

                tablicaWymiarow[wymiarIndeks][atrybutIndeks][1] = pageData[nrWierszaStrony, adresyAtrybutu.Column];

                if (atrybutIndeks == tablicaWymiarow[wymiarIndeks].Length - 1)
                {
                    wymiarIndeks++;
                    atrybutIndeks = 0;
                }
                else
                    atrybutIndeks++;
            }

            // The version pair is then written again from the dedicated version column.
            if (model.PosiadaWersjonowanieMiar)
            {
                adresyAtrybutu = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_wersja"];
                tablicaWymiarow[tablicaWymiarow.Length - 1][0][1] = pageData[nrWierszaStrony, adresyAtrybutu.Column];
            }
        }

        private object[] TestujDaneArkusza_TestujWiersz_UtworzDaneWiersza(int iloscKolumn, Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, object[,] pageData, int nrWierszaStrony)
        {
            // Layout is business model (when used), then all attributes in dimension and chain
            // order, then the version (when used), then measures in MiaryFizyczne order. Krok1 and
            // Krok2 read this layout back with a running columnIndex, so all three must use the
            // same order.
            object[] row = new object[(model.ModelBiznesowyNiewykorzystywany ? 0 : 1) + iloscKolumn];

            int columnIndex = 0;
            if (!model.ModelBiznesowyNiewykorzystywany) // wartoœci modelu biznesowego
            {
                ExcelConnector.ExcelAddress adresyKomorkiModeluBiznesowego = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "__model"];
                row[columnIndex] = pageData[nrWierszaStrony, adresyKomorkiModeluBiznesowego.Column];
                columnIndex++;
            }

            foreach (Wymiar wymiar in model.Wymiary) // wartoœci atrybutów wymiarów
            {
                for (AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                {
                    ExcelConnector.ExcelAddress adresyAtrybutuWymiaru = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_" + atrybut.NazwaSQL];
                    row[columnIndex] = pageData[nrWierszaStrony, adresyAtrybutuWymiaru.Column];
                    columnIndex++;
                }
            }

            if (model.PosiadaWersjonowanieMiar) // wartoœci kolumny z wersj¹ bie¿¹c¹ miar
            {
                ExcelConnector.ExcelAddress adresyKomorkiWersji = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_wersja"];
                row[columnIndex] = pageData[nrWierszaStrony, adresyKomorkiWersji.Column];
                columnIndex++;
            }

            foreach (Measure miara in model.MiaryFizyczne) // wartoœci miar
            {
                ExcelConnector.ExcelAddress adresyKomorkiMiary = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_" + miara.NazwaSQL];
                row[columnIndex] = pageData[nrWierszaStrony, adresyKomorkiMiary.Column];
                columnIndex++;
            }

            return row;
        }
        
        private bool TestujDaneArkusza_TestujWiersz_PoprawnaWartosciModeluBiznesowego(Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, object[,] pageData, int nrWierszaStrony, ref string opisBledu)
        {
            if (!model.ModelBiznesowyNiewykorzystywany)
            {
                ExcelConnector.ExcelAddress adresyKomorkiModeluBiznesowego = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "__model"];
                // An empty cell is checked as "" and reported as "" in the error text.
                if (!model.CzyIstniejeObiektModeluBiznesowego(pageData[nrWierszaStrony, adresyKomorkiModeluBiznesowego.Column] == null ? "" : pageData[nrWierszaStrony, adresyKomorkiModeluBiznesowego.Column].ToString(), null, true))
                {
                    opisBledu = Lang("BlednaWartoscModeluBiznesowego", new string[] 
                            { 
                                (pageData[nrWierszaStrony, adresyKomorkiModeluBiznesowego.Column] == null ? "" : pageData[nrWierszaStrony, adresyKomorkiModeluBiznesowego.Column].ToString())
                            });
                    return false;
                }
            }

            return true;
        }

        private bool TestujDaneArkusza_TestujWiersz_PoprawnieZmapowaneWymiary(Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, object[][][] tablicaWymiarow, object[,] pageData, int nrWierszaStrony, ref string opisBledu)
        {
            // przypisanie do tablicy atrybutów wymiarów wartoœci wiersza
            TestujDaneArkusza_TestujWiersz_PrzypiszDoTablicyAtrybutowWymiarowWartosciWiersza(listaZdefiniowanychNazw, tablicaWymiarow, pageData, nrWierszaStrony);

            // testownie wartoœci tablic atrybutów wymiarów
            bool wymiarJestPoprawny = true;
            for (int wymiarIndeks = 0; wymiarIndeks < tablicaWymiarow.Length; wymiarIndeks++)
            {
                // Each call writes opisBledu through its out parameter, including the version
                // slot. The first failing dimension stops the loop.
                if (!model.TestujDrzewoWartosciAtrybutowWymiarow(tablicaWymiarow[wymiarIndeks], out opisBledu))
                {
                    wymiarJestPoprawny = false;
                    break;
                }
            }

            return wymiarJestPoprawny;
        }
               
        /// <summary>
        /// Metoda sprawdza, czy wprowadzona wersja miar jest wersj¹ bie¿¹c¹.
        /// </summary>
        /// <param name="pageData">Dane strony arkusza.</param>
        /// <param name="nrWierszaStrony">Indeks wiersza strony arkusza do przetestowania.</param>
        /// <returns>true - w przypadku gdy wersja jest poprawna, false w przeciwnym razie</returns>
        private bool TestujDaneArkusza_TestujWiersz_PoprawnaWersjaMiar(Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, object[][][] tablicaWymiarow, object[,] pageData, int nrWierszaStrony, ref string opisBledu)
        {
            // int.MinValue marks "no version given".
            int _Wersja = int.MinValue;
            Dictionary<string, string> defAtrWym = new Dictionary<string, string>();

            for (int i = 0; i < tablicaWymiarow.Length; i++)
            {
                for (int j = 0; j < tablicaWymiarow[i].Length; j++)
                {
                    AtrybutWymiaru aw = (AtrybutWymiaru)tablicaWymiarow[i][j][0];
                    object wartosc = tablicaWymiarow[i][j][1];

                    // The version pair is recognised by its attribute Nazwa. Every other pair goes
                    // into the map by SQL name, and that map is used to query the current version.
                    if (aw.Nazwa == "wersja")
                        _Wersja = wartosc == null ? int.MinValue : Model.OdczytajNumerWersji(wartosc, model.RodzajWersjonowaniaMiar, model.RodzajNumerowaniaWersjonowaniaMiar);
                    else
                        defAtrWym.Add(aw.NazwaSQL, Lib.Conv.ToString(wartosc));
                }
            }
            
            string zapytanieZwracajaceAktualnyNumerWersji = model.UtworzZapytanieZwracajaceAktualnyNumerWersji(defAtrWym);
            // Asks the database for the current version number of the combination of attribute
            // values found in this row.
            int aktualnaWersjaMiar = Lib.Conv.ToInt32(((global::Serwery.ISerwerDanych)model.SerwerDanych).ExecuteScalar(zapytanieZwracajaceAktualnyNumerWersji));

            bool result = true;

            // When the query yields int.MinValue there is no current version to compare with, so
            // the row passes.
            if (aktualnaWersjaMiar != int.MinValue)
            {
                if (_Wersja != int.MinValue && _Wersja != aktualnaWersjaMiar)
                {
                    result = false;
                    // With decimal numbering the current version is shown divided by 10, rounded
                    // to 2 places, with a dot as separator: 15 is shown as "1.5".
                    opisBledu = String.Format(Lang("ProbaZapisaniaNaNieaktualnaWersje"), (model.RodzajNumerowaniaWersjonowaniaMiar == RodzajNumerowaniaWersjonowaniaMiar.LiczbyNaturalne ?
                                        aktualnaWersjaMiar.ToString() : (Lib.Conv.ToString(Math.Round((aktualnaWersjaMiar / 10.0), 2)).Replace(",", "."))));
                }

                // Once a current version exists, a row that gives no version is rejected.
                if (_Wersja == int.MinValue)
                {
                    result = false;
                    opisBledu = Lang("NiePodanoWersji");
                }
            }

            return result;
        }

        private bool TestujDaneArkusza_TestujWiersz_PoprawnieZmapowaneMiary(Dictionary<string, ExcelConnector.ExcelAddress> listaZdefiniowanychNazw, object[,] pageData, int nrWierszaStrony, ref string opisBledu)
        {
            bool wierszJestPoprawny = true;
            // When empty cells are treated as 0, measures are not checked here at all. Otherwise
            // the first empty measure rejects the row and is named in the error.
            if (!Managers.MenadzerKonfiguracji.Instance.Consts.TraktujPusteKomorkiJako0)
            {
                foreach (Measure miara in model.MiaryFizyczne)
                {
                    ExcelConnector.ExcelAddress adresyKomorkiMiary = listaZdefiniowanychNazw["_IxdavelAI_" + Model.KonwertujNaNazweSQL(worksheetName) + "_" + miara.NazwaSQL];
                    if (pageData[nrWierszaStrony, adresyKomorkiMiary.Column] == null || pageData[nrWierszaStrony, adresyKomorkiMiary.Column] == Type.Missing)
                    {
                        wierszJestPoprawny = false;
                        opisBledu = Lang("MiaraNieMozeMiecWartosciPustej", new string[] { miara.Nazwa });
                        break;
                    }
                }
            }
            return wierszJestPoprawny;
        }

        private bool ZapiszDaneArkusza()
        {
            int importedRows = 0;
            // Saving goes ahead when there are no bad rows, or when the user agrees to skip them.
            // If the user declines, importedRows stays 0.
            if (badRows.Keys.Count == 0 || (badRows.Keys.Count > 0 && Lib.Komunikaty.ShowWarningYesNo(Lang("CzyZapisacZPominieciemBlednychWierszy")) == DialogResult.Yes))
            {
                ExcelConnector.PostepOperacji po = new ExcelConnector.PostepOperacji();
                po.Opis = Lang("ZapisywanieDanychKrok1z2");
                po.Minimum = 0;
                // Both save steps count up to the number of good rows.
                po.Maximum = goodRows.Count;
                po.Value = 0;

                po.Show();

                // Saving connects to the "MireMex" database, reusing an open connection
                // when one exists.
                if (((global::Serwery.ISerwerDanych)model.SerwerDanych).Polaczony("MireMex") || ((global::Serwery.ISerwerDanych)model.SerwerDanych).Polacz("MireMex"))
                {
                    // krok 1 - przygotowanie identyfikatorów wymiarów
                    ZapiszDaneArkusza_Krok1_ZbierzIdentyfikatoryWiersza(po);

                    // krok 2 - przygotowanie wartoœci miar
                    ZapiszDaneArkusza_Krok2_ZapisywanieMiar(po, ref importedRows);

                    // koniec pracy z serwerem
                    ((global::Serwery.ISerwer)model.SerwerDanych).Rozlacz();
                }

                po.Close();
            }

            // The OLAP question is asked whether or not any rows were saved.
            if (model.KostkaOLAP != null)
                if (Lib.Komunikaty.ShowQuestionYesNo(Lang("CzyProcesowacKostkeOlap")) == DialogResult.Yes)
                {
                    Dialogs.ProcesowanieKostkiPostep _dp = new Dialogs.ProcesowanieKostkiPostep(model);
                    _dp.ShowDialog();

                    // czyszczenie bufora model - po przetworzeniu formularza
                    Ixdavel.Przeliczanie.Instance.Bufor.WyczyscBufor();
                }

            // The summary is shown in every case, including when saving was declined.
            ZapiszDaneArkusza_PokazPodsumowanie(importedRows);

            // Always true, so once validation has passed, Importuj reports success whatever the
            // outcome of the individual rows.
            return true;
        }

        private int ZapiszDaneArkusza_ZapiszModelBiznesowy(Model model, object wartosc)
        {
            // An empty cell gives int.MinValue without calling the server.
            if (wartosc == null || wartosc == Type.Missing) return int.MinValue;
            return model.SerwerDanych.Instance.PobierzIdentyfikatorObiektuModeluBiznesowego(model, wartosc.ToString(), true);
        }

        private int ZapiszDaneArkusza_Krok1_ZbierzIdentyfikatoryWiersza(ExcelConnector.PostepOperacji po)
        {
            int rowIndex = 0;
            // goodRows is not changed between this pass and Krok2, so both enumerate it the same
            // way and rowIndex identifies the same row in both.
            foreach (object[] row in goodRows.Values)
            {
                bool rowIsCorrect = true;

                int columnIndex = 0;
                int identyfikatorModeluBiznesowego = ZapiszDaneArkusza_IdentyfikatorModeluBiznesowego(row, ref columnIndex);
                // When the business model is in use, an unresolved identifier rejects the row
                // without resolving its attributes. When it is not in use, the identifier stays
                // int.MinValue and the row goes on.
                if (!model.ModelBiznesowyNiewykorzystywany && identyfikatorModeluBiznesowego == int.MinValue)
                    rowIsCorrect = false;
                else
                    rowIsCorrect = ZapiszDaneArkusza_IdentyfikatoryAtrybutowWymiarow(row, ref columnIndex);

                // The columnIndex stored here points at the row's first measure column, where
                // Krok2 resumes.
                if (rowIsCorrect)
                    identyfikatoryWiersza.Add(rowIndex, new object[] { identyfikatorModeluBiznesowego, identyfikatoryAtrybotowWymiaru, columnIndex });

                po.Value += 1;
                // The progress text and the message pump are refreshed only every 100 rows.
                if (po.Value % 100 == 0)
                {
                    po.Opis = Lang("ZapisywanieDanychKrok1z2IloscWierszy", new string[] { po.Value.ToString() });
                    po.Refresh();
                    Application.DoEvents();
                }

                rowIndex++;
            }

            // Returns the number of good rows walked, including rejected ones.
            return rowIndex;
        }

        /// <summary>
        /// Metoda zapisuje wartoœci miar poprawnych wierszy skoroszytu.
        /// </summary>
        /// <param name="po">Okno informacji o postêpie operacji.</param>
        /// <param name="importedRows">Liczba zapisanych wierszy</param>
        private void ZapiszDaneArkusza_Krok2_ZapisywanieMiar(ExcelConnector.PostepOperacji po, ref int importedRows)
        {
            // Sums the raw measure values, by SQL name, over the rows that were written
            // successfully.
            Dictionary<string, double> daneDoLogu = new Dictionary<string,double>();

            po.Opis = Lang("ZapisywanieDanychKrok2z2");
            po.Minimum = 0;
            po.Maximum = goodRows.Count;
            po.Value = 0;

            int rowIndex = 0;
            foreach (object[] row in goodRows.Values)
            {
                // Rows that failed identifier resolution in Krok1 are skipped here but still
                // counted in the progress.
                if (identyfikatoryWiersza.ContainsKey(rowIndex)) // w sytuacji wyst¹pienia wykluczenia wiersza
                {
                    int identyfikatorModeluBiznesowego = (int)identyfikatoryWiersza[rowIndex][0];
                    Dictionary<AtrybutWymiaru, int> identyfikatoryAtrybotowWymiaru = (Dictionary<AtrybutWymiaru, int>)identyfikatoryWiersza[rowIndex][1];
                    // Starts the measure read where Krok1 stopped.
                    int columnIndex = (int)identyfikatoryWiersza[rowIndex][2];

                    // zgromadzenie wartoœci miar
                    Dictionary<Measure, object> wartosciMiar = ZapiszDaneArkusza_ZgromadzWartosciMiar(row, ref columnIndex);
                  
                    // dane dla logu
                    Dictionary<string, double>  lzm = new Dictionary<string, double>();
                    // Taken before aggregation, so these are the row's own values and not the
                    // combined ones.
                    foreach (Measure miara in wartosciMiar.Keys) lzm.Add(miara.NazwaSQL, Lib.Conv.ToDouble(wartosciMiar[miara]));
                    
                    // Replaces the values in wartosciMiar with the running aggregate for this key,
                    // so the write below stores the combined value.
                    ZapiszDaneArkusza_AgregujWartosciMiar(identyfikatorModeluBiznesowego, identyfikatoryAtrybotowWymiaru, wartosciMiar);

                    // zapisanie wiersza
                    if (MenadzerModelu.Instance.ZapisywanieDanych_ZapiszWiersz(model, identyfikatoryAtrybotowWymiaru, identyfikatorModeluBiznesowego, wartosciMiar))
                    {
                        // wiersz zapisany - zsumowanie wartoœci miar
                        foreach (string miara in lzm.Keys)
                        {
                            // The first saved row that has a given measure creates its entry at 0.
                            if (!daneDoLogu.ContainsKey(miara)) daneDoLogu.Add(miara, 0);

                            daneDoLogu[miara] += lzm[miara];
                        }

                        // Counts only rows that ZapiszWiersz reports as written.
                        importedRows++;
                    }
                }

                po.Value += 1;
                if (po.Value % 100 == 0)
                {
                    po.Opis = Lang("ZapisywanieDanychKrok2z2IloscWierszy", new string[] { po.Value.ToString() });
                    po.Refresh();
                    Application.DoEvents();
                }

                rowIndex++;
            }
        }

        private void ZapiszDaneArkusza_AgregujWartosciMiar(int identyfikatorModeluBiznesowego, Dictionary<AtrybutWymiaru, int> identyfikatoryAtrybotowWymiaru, Dictionary<Measure, object> wartosciMiar)
        {
            AsystentImportu_Agregat aktualnyAgregat = null;

            // The tree path is business-model id, then each dimension's leaf identifier in order,
            // then the version.
            if (!agregatMiar.ContainsKey(identyfikatorModeluBiznesowego)) agregatMiar.Add(identyfikatorModeluBiznesowego, new AsystentImportu_Agregat());
            aktualnyAgregat = agregatMiar[identyfikatorModeluBiznesowego];

            // Only the leaf attribute of each chain adds a level. The break leaves the chain walk
            // as soon as the leaf has been handled.
            foreach (Wymiar wymiar in model.Wymiary)
                for (AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                    if (atrybut.AtrybutPodrzedny == null)
                    {
                        if (!aktualnyAgregat.Child.ContainsKey(identyfikatoryAtrybotowWymiaru[atrybut])) aktualnyAgregat.Child.Add(identyfikatoryAtrybotowWymiaru[atrybut], new AsystentImportu_Agregat());
                        aktualnyAgregat = aktualnyAgregat.Child[identyfikatoryAtrybotowWymiaru[atrybut]];
                        break;
                    }

            // The version number stored under awWersja by Krok1 adds the last level.
            if (model.PosiadaWersjonowanieMiar)
            {
                if (!aktualnyAgregat.Child.ContainsKey(identyfikatoryAtrybotowWymiaru[awWersja])) aktualnyAgregat.Child.Add(identyfikatoryAtrybotowWymiaru[awWersja], new AsystentImportu_Agregat());
                aktualnyAgregat = aktualnyAgregat.Child[identyfikatoryAtrybotowWymiaru[awWersja]];
            }

            // Miary is set only at a node already reached by an earlier row, so a repeated key
            // combines values. For example, two Sum rows with 5 and 7: the first stores 5 and
            // writes 5, the second computes 12 and writes 12.
            if (aktualnyAgregat.Miary != null)
            {
                foreach (Measure miara in wartosciMiar.Keys)
                {
                    switch (miara.TypAgregacji)
                    {
                        case TypAgregacjiMiary.Sum: aktualnyAgregat.Miary[miara.NazwaSQL] = Lib.Conv.ToDouble(wartosciMiar[miara]) + aktualnyAgregat.Miary[miara.NazwaSQL]; break;
                        case TypAgregacjiMiary.Min: aktualnyAgregat.Miary[miara.NazwaSQL] = Math.Min(Lib.Conv.ToDouble(wartosciMiar[miara]), aktualnyAgregat.Miary[miara.NazwaSQL]); break;
                        case TypAgregacjiMiary.Max: aktualnyAgregat.Miary[miara.NazwaSQL] = Math.Max(Lib.Conv.ToDouble(wartosciMiar[miara]), aktualnyAgregat.Miary[miara.NazwaSQL]); break;
                        // Count combines by adding the incoming values, in the same way as Sum.
                        case TypAgregacjiMiary.Count: aktualnyAgregat.Miary[miara.NazwaSQL] = Lib.Conv.ToDouble(wartosciMiar[miara]) + aktualnyAgregat.Miary[miara.NazwaSQL]; break;
                    }
                }

                // Copies each aggregate back into the measure with the same SQL name, so the
                // values handed to the write are doubles.
                foreach (string miara in aktualnyAgregat.Miary.Keys)
                {
                    foreach (Measure miara_ in wartosciMiar.Keys)
                    {
                        if (miara_.NazwaSQL == miara)
                        {
                            wartosciMiar[miara_] = aktualnyAgregat.Miary[miara];
                            break;
                        }
                    }
                }
            }
            else
            {
                // The first row for a key starts the aggregates with its own values.
                aktualnyAgregat.Miary = new Dictionary<string, double>();
                foreach (Measure miara in wartosciMiar.Keys)
                {
                    aktualnyAgregat.Miary[miara.NazwaSQL] = Lib.Conv.ToDouble(wartosciMiar[miara]);
                }
            }
        }

        private Dictionary<Measure, object> ZapiszDaneArkusza_ZgromadzWartosciMiar(object[] row, ref int columnIndex)
        {
            Dictionary<Measure, object> wartosciMiar = new Dictionary<Measure, object>();
            
            object oWartosc;
            foreach (Measure miara in model.MiaryFizyczne)
            {
                // Measures the user cannot write are left out of the result, but their column is
                // still passed over so the remaining measures stay aligned.
                if (model.PosiadaKontroleUprawnien && !UPRAWNIENIA.UprawnieniaMiar[miara.NazwaSQL].Zapis)
                {
                    // pominiêcie miary, poniewa¿ nie ma uprawnieñ do zapisu
                    columnIndex++;
                }
                else
                {
                    oWartosc = row[columnIndex];
                    // Empty cells become "" for text measures and 0 otherwise only when type
                    // conversion is enabled. Otherwise they are passed on as they are.
                    if ((oWartosc == null || oWartosc == Type.Missing) && Managers.MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypowAsystentImportu)
                    {
                        if (miara.TypWartosci == TypWartosci.twTekst) oWartosc = "";
                        else oWartosc = 0;
                    }

                    wartosciMiar.Add(miara, oWartosc);
                    columnIndex++;
                }
            }

            return wartosciMiar;
        }
        
        /// <summary>
        /// Prezentacja raportu z wyników importu.
        /// </summary>
        /// <param name="importedRows">Ilosc zaimportowanych wierszy</param>
        private void ZapiszDaneArkusza_PokazPodsumowanie(int importedRows)
        {
            // The sheet node is flagged when there are bad rows, and the summary lists good,
            // imported and bad counts.
            AsystentImportuPodsumowanie pai = new AsystentImportuPodsumowanie();

            Aga.Controls.Tree.Node nzn = pai.DodajArkusz(worksheetName, badRows.Keys.Count > 0);
            pai.DodajPodsumowanie(nzn, goodRows.Keys.Count, importedRows, badRows.Keys.Count);

            if (badRows.Keys.Count > 0)
            {
                Aga.Controls.Tree.Node wzn = pai.PrzygotujWezelBledow(nzn);
                // Each bad row is listed by sheet row number with its stored description.
                foreach (int indeksWiersza in badRows.Keys) pai.DodajBlednyWiersz(wzn, indeksWiersza, badRows[indeksWiersza]);
            }
            
            pai.ShowDialog();
        }

        private int ZapiszDaneArkusza_IdentyfikatorModeluBiznesowego(object[] row, ref int columnIndex)
        {
            // int.MinValue is returned when the business model is not in use. The column pointer
            // then stays where it is, because the row layout has no business-model cell.
            int identyfikatorModeluBiznesowego = int.MinValue;

            if (!model.ModelBiznesowyNiewykorzystywany)
            {
                // The cache is keyed by the cell's text, so equal texts resolve once for the whole
                // import.
                if (!cacheModeluBiznesowego.ContainsKey(row[columnIndex].ToString()))
                {
                    identyfikatorModeluBiznesowego = ZapiszDaneArkusza_ZapiszModelBiznesowy(model, row[columnIndex]);
                    cacheModeluBiznesowego.Add(row[columnIndex].ToString(), identyfikatorModeluBiznesowego);
                }
                else
                    identyfikatorModeluBiznesowego = cacheModeluBiznesowego[row[columnIndex].ToString()];

                columnIndex++;
            }

            return identyfikatorModeluBiznesowego;
        }

        private bool ZapiszDaneArkusza_IdentyfikatoryAtrybutowWymiarow(object[] row, ref int columnIndex)
        {
            // A new dictionary per row, because Krok1 stores a reference to this field for each
            // row.
            identyfikatoryAtrybotowWymiaru = new Dictionary<AtrybutWymiaru, int>();

            bool result = true;
            foreach (Wymiar wymiar in model.Wymiary)
            {
                // The identifier of the previous attribute in the chain becomes the parent
                // identifier of the next one. For the top attribute it is int.MinValue.
                int identyfikatorAtrybutu = int.MinValue;
                WartoscAtrybutuWymiaru nd = null;

                int nadrzedneIdentyfikatorAtrybutu = int.MinValue;
                WartoscAtrybutuWymiaru nnd = null;

                AtrybutWymiaru inAtrybut = wymiar.AtrybutWymiaru;
                while (inAtrybut != null && result)
                {
                    nadrzedneIdentyfikatorAtrybutu = identyfikatorAtrybutu;
                    nnd = nd;

                    // Creates the cache levels for this attribute and parent before they are read
                    // below.
                    if (!cacheWymiarow.ContainsKey(inAtrybut.NazwaSQL)) cacheWymiarow.Add(inAtrybut.NazwaSQL, new Dictionary<int, Dictionary<string, int>>());
                    if (!cacheWymiarow[inAtrybut.NazwaSQL].ContainsKey(nadrzedneIdentyfikatorAtrybutu)) cacheWymiarow[inAtrybut.NazwaSQL].Add(nadrzedneIdentyfikatorAtrybutu, new Dictionary<string, int>());

                    // odczytanie pola z wiersza
                    object oWartoscAtrybutuWymiaru = row[columnIndex];
                    // The column advances for each attribute read. After a failure the rest of the
                    // row is not read, which is harmless because the row is then rejected.
                    columnIndex++;

                    // An empty cell rejects the row unless type conversion is enabled, in which
                    // case it becomes "" for text attributes and 0 otherwise.
                    if ((oWartoscAtrybutuWymiaru == null || oWartoscAtrybutuWymiaru == Type.Missing) && !Managers.MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypowAsystentImportu)
                        result = false; // jeœli wartoœci s¹ puste
                    else
                    {
                        if ((oWartoscAtrybutuWymiaru == null || oWartoscAtrybutuWymiaru == Type.Missing) && Managers.MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypowAsystentImportu)
                        {
                            if (inAtrybut.TypWartosci == TypWartosci.twTekst) oWartoscAtrybutuWymiaru = "";
                            else oWartoscAtrybutuWymiaru = 0;
                        }
                        
                        identyfikatorAtrybutu = int.MinValue;

                        // For example, the value "A" under parent 7 is looked up at
                        // cacheWymiarow[attribute][7]["A"] before any server call is made.
                        if (cacheWymiarow[inAtrybut.NazwaSQL][nadrzedneIdentyfikatorAtrybutu].ContainsKey(oWartoscAtrybutuWymiaru.ToString()))
                        {
                            identyfikatorAtrybutu = cacheWymiarow[inAtrybut.NazwaSQL][nadrzedneIdentyfikatorAtrybutu][oWartoscAtrybutuWymiaru.ToString()];
                        }
                        else
                        {
                            // The server is given the parent attribute's name and identifier, the
                            // common-dimension flag, the restriction to a defined value list and
                            // the permission flag. int.MinValue means the value was not resolved.
                            identyfikatorAtrybutu = MenadzerModelu.Instance.PobierzIdentyfikatorPozycjiAtrybutuWymiaru(model, model.NazwaSQL, inAtrybut.NazwaSQL, oWartoscAtrybutuWymiaru.ToString(), inAtrybut.TypWartosci,
                                                                inAtrybut.AtrybutNadrzedny == null ? null : inAtrybut.AtrybutNadrzedny.NazwaSQL, nadrzedneIdentyfikatorAtrybutu, inAtrybut.Wymiar.Wspolny, 
                                                                inAtrybut.OgraniczWartosciDoZdefiniowanejListy, model.PosiadaKontroleUprawnien);

                            // Failures are cached as well, so an unresolved value is not requested
                            // again.
                            cacheWymiarow[inAtrybut.NazwaSQL][nadrzedneIdentyfikatorAtrybutu].Add(oWartoscAtrybutuWymiaru.ToString(), identyfikatorAtrybutu);
                        }

                        // Permissions are checked only on the leaf attribute and only for a
                        // resolved identifier.
                        if (model.PosiadaKontroleUprawnien && inAtrybut.AtrybutPodrzedny == null && identyfikatorAtrybutu != int.MinValue)
                            if (!UPRAWNIENIA.UprawnieniaAtrybutowWymiaru[inAtrybut.NazwaSQL][identyfikatorAtrybutu])
                                result = false;

                        // Links each value object to its parent value so the chain mirrors the
                        // attribute hierarchy.
                        nd = new WartoscAtrybutuWymiaru(null, inAtrybut.NazwaSQL, inAtrybut.TypWartosci, identyfikatorAtrybutu, oWartoscAtrybutuWymiaru.ToString(), int.MinValue, inAtrybut.Wymiar.WymiarCzasu);
                        nd.WartoscAtrybutuWymiaruNadrzedna = nnd;

                        if (nnd != null) nnd.WartosciAtrybutuWymiaruPodrzedne.Add(nd);

                        // An unresolved value ends the walk through the loop condition. Only a
                        // resolved, permitted leaf is recorded in the dictionary.
                        if (identyfikatorAtrybutu == int.MinValue)
                            result = false;
                        else if (result)
                        {
                            if (inAtrybut.AtrybutPodrzedny == null)
                            {
                                identyfikatoryAtrybotowWymiaru.Add(inAtrybut, identyfikatorAtrybutu);
                                inAtrybut = null;
                            }
                            else
                                inAtrybut = inAtrybut.AtrybutPodrzedny;
                        }
                    }
                }
            }

            if (model.PosiadaWersjonowanieMiar)
            {
                // The version is stored under awWersja as a number taken from the cell with its
                // separators removed, or, under global versioning with decimal numbering, in
                // tenths, the same way as in the version check. For example, "1.5" is stored as
                // 15, and "2" as 20 in tenths.
                identyfikatoryAtrybotowWymiaru.Add(awWersja, Model.OdczytajNumerWersji(row[columnIndex], model.RodzajWersjonowaniaMiar, model.RodzajNumerowaniaWersjonowaniaMiar));
                // Leaves columnIndex at the first measure column, which Krok1 stores for Krok2.
                columnIndex++;
            }

            return result;
        }
    }
}
