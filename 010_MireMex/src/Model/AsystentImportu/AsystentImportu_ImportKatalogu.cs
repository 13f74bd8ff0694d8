/*
 * Imports rows from a CSV or spreadsheet file into the data of a model, in three passes over the
 * file. The constructor loads the target model and turns the project's mappings into lookups: a
 * column index for each attribute, measure and business-model object, plus the constant values.
 * For each file, Importuj first adds the values that depend on that file. Stage 1 then checks
 * every row and sorts the row numbers into good and bad. Stage 2 rereads the file and folds the
 * good rows into an AsystentImportu_Agregat tree keyed by business-model and dimension-leaf
 * identifiers, merging measure values per leaf. Stage 3 walks that tree and writes one database
 * row per leaf.
 */
using System;
using System.Collections.Generic;
using static MireMex.Model.AsystentImportu.ProjektAsystentaImportu.StrukturaModelu;
using MireMex.Model;
using MireMex.Model.AsystentImportu.ProjektImportu;
using System.Windows.Forms;
using Lib;
using Aga.Controls.Tree;
using MireMex.Model.Struktura;
using MireMex.Model.Serwery;
using MireMex.Managers;

namespace MireMex.Model.AsystentImportu
{
    using Mapowanie = MireMex.Model.AsystentImportu.ProjektImportu.Mapowanie;
    /// <summary>
    /// Keeps the mapping lookups built once per project, and per-file state (row lists, aggregation
    /// tree, per-file constants) that Importuj rebuilds for each file. One instance can therefore
    /// import several files in turn.
    /// </summary>
    class AsystentImportu_ImportKatalogu: AsystentImportu_Import
    {

        #region Pola  

        /// <summary>
        /// Stored by the constructor. The stages below reach the database through
        /// model.SerwerDanych instead.
        /// </summary>
        private ISerwerDanych serwerDanych;
        private ProjektImportu.ProjektImportu projektImportu;
        /// <summary>
        /// Set only when the project's destination is a model. Its Uprawnienia supply the attribute
        /// and measure permission lookups used in stage 2.
        /// </summary>
        private MiejsceDoceloweModel miejsceDoceloweModel;
        /// <summary>
        /// Loaded in the constructor only when the destination is a MiejsceDoceloweModel, otherwise
        /// it stays null. Every stage dereferences it.
        /// </summary>
        private Model model;

        /// <summary>
        /// Rebuilt at the start of each file. Holds the project constants plus the values resolved
        /// for that file, keyed by element name.
        /// </summary>
        private Dictionary<string, string> staleWartosciAtrybutowWymiarowDlaPliku;
        private Dictionary<string, string> staleWartosciMiaryDlaPliku;
        /// <summary>
        /// Maps a row number to the error text of the first check that row failed in stage 1. Reset
        /// for each file.
        /// </summary>
        private Dictionary<int, string> badRows;
        /// <summary>
        /// Row numbers that passed stage 1. Stage 2 aggregates only these rows.
        /// </summary>
        private List<int> goodRows;
        /// <summary>
        /// Root of the aggregation tree for the current file. Stage 3 walks it recursively.
        /// </summary>
        private AsystentImportu_Agregat agregat;
        /// <summary>
        /// Synthetic version attribute, recreated for every good row in stage 2. It is added as the
        /// last key of that row's identifier dictionary.
        /// </summary>
        private AtrybutWymiaru awWersja;

        /// <summary>
        /// Names of all mapped measures, whatever the file-object kind. The stages test membership
        /// with a measure's NazwaSQL.
        /// </summary>
        private List<string> zmapowaneMiary = new List<string>();
        /// <summary>
        /// Element name to file column index for column-mapped attributes. It also holds the
        /// version element, which the stages look up under the key "wersja".
        /// </summary>
        private Dictionary<string, int> indeksMapowanejKolumnyAtrybutuWymiaru = new Dictionary<string, int>();
        private Dictionary<string, int> indeksMapowanejKolumnyMiary = new Dictionary<string, int>();
        /// <summary>
        /// int.MinValue means no column is mapped, and the constant in modelBiznesowyStalaWartosc
        /// is used instead.
        /// </summary>
        private int modelBiznesowyIndeksMapowanejKolumny = int.MinValue;

        /// <summary>
        /// Project-wide constants from ObiektPlikuStalaWartosc mappings. They are copied into the
        /// per-file dictionaries for each file.
        /// </summary>
        private Dictionary<string, string> staleWartosciAtrybutowWymiarow = new Dictionary<string, string>();
        private Dictionary<string, string> staleWartosciMiary = new Dictionary<string, string>();
        /// <summary>
        /// Also assigned by the per-file pass, so a value resolved for one file stays in place for
        /// later files until it is replaced.
        /// </summary>
        private string modelBiznesowyStalaWartosc = null;
        /// <summary>
        /// Highest column index among column mappings. It is passed to whichever file reader
        /// Importuj creates.
        /// </summary>
        private int maksymalnyIndeksKolumny = 0;

        #endregion


        #region Logika

        #region Construktor
        public AsystentImportu_ImportKatalogu(ISerwerDanych serwerDanych, ProjektImportu.ProjektImportu projektImportu)
        {
            this.serwerDanych = serwerDanych;
            this.projektImportu = projektImportu;            
            // The as-cast yields null for any other destination kind. In that case no model is
            // loaded.
            miejsceDoceloweModel = projektImportu.MiejsceDocelowe as MiejsceDoceloweModel;
            if (miejsceDoceloweModel != null)
            {
                model = MenadzerModelu.Instance.PobierzModel(serwerDanych, miejsceDoceloweModel.IdentyfikatorModelu);
                if (model != null)
                {
                    // Loads the attribute and business-model element lists before any stage
                    // queries them.
                    model.OdczytajElementyAtrybutowWymiarow();
                    model.OdczytajElementyModeluBiznesowego();                    
                }
            }


            // Inicjowanie pól, pomocnicz\y zawartoscia wskazań
            string stalaWartosc;
            // Each mapping is classified by the kind of its model element. Dictionary.Add throws
            // if two mappings of the same kind target the same name.
            foreach (Mapowanie mapowanie in projektImportu.MapowaneKolumny)
            {
                // Measures are recorded whatever their source, so column, constant and per-file
                // mappings all count as mapped.
                if (mapowanie.ObiektBazyDanych.AsElementModelu.RodzajObiektu == RodzajObiektuEnum.miara)
                    zmapowaneMiary.Add(mapowanie.ObiektBazyDanych.AsElementModelu.Nazwa);


                // Odczyt indeksów mapowanych kolumn
                if (mapowanie.ObiektPliku is ObiektPlikuKolumna)
                {                    
                    // Only column mappings reach this switch. Kinds not listed are still counted
                    // in the maximum column index.
                    switch (mapowanie.ObiektBazyDanych.AsElementModelu.RodzajObiektu)
                    {
                        case RodzajObiektuEnum.atrybutWymiaru:
                            indeksMapowanejKolumnyAtrybutuWymiaru.Add(mapowanie.ObiektBazyDanych.AsElementModelu.Nazwa, mapowanie.ObiektPliku.AsKolumna.IndeksKolumny);
                            break;
                        // The version column shares the attribute dictionary, so stage 1 and stage
                        // 2 find it by name alongside the attributes.
                        case RodzajObiektuEnum.nrWersji:
                            indeksMapowanejKolumnyAtrybutuWymiaru.Add(mapowanie.ObiektBazyDanych.AsElementModelu.Nazwa, mapowanie.ObiektPliku.AsKolumna.IndeksKolumny);
                            break;
                        case RodzajObiektuEnum.miara:
                            indeksMapowanejKolumnyMiary.Add(mapowanie.ObiektBazyDanych.AsElementModelu.Nazwa, mapowanie.ObiektPliku.AsKolumna.IndeksKolumny);
                            break;
                        case RodzajObiektuEnum.modelBiznesowy:
                            modelBiznesowyIndeksMapowanejKolumny = mapowanie.ObiektPliku.AsKolumna.IndeksKolumny;
                            break;
                    }
                    // Keeps the largest index seen. For example, columns 3, 7 and 5 leave 7.
                    maksymalnyIndeksKolumny = maksymalnyIndeksKolumny < mapowanie.ObiektPliku.AsKolumna.IndeksKolumny ? mapowanie.ObiektPliku.AsKolumna.IndeksKolumny : maksymalnyIndeksKolumny;
                }

                // Odczyt stałych wartości
                if (mapowanie.ObiektPliku is ObiektPlikuStalaWartosc)
                {
                    // Null is passed for the file name because these constants do not depend on a
                    // file. Kinds other than the three listed, nrWersji included, are not stored
                    // here.
                    stalaWartosc = PobierzWartosc(projektImportu, mapowanie, null, null);
                    switch (mapowanie.ObiektBazyDanych.AsElementModelu.RodzajObiektu)
                    {
                        case RodzajObiektuEnum.atrybutWymiaru:
                            staleWartosciAtrybutowWymiarow.Add(mapowanie.ObiektBazyDanych.AsElementModelu.Nazwa, stalaWartosc);
                            break;
                        case RodzajObiektuEnum.miara:
                            staleWartosciMiary.Add(mapowanie.ObiektBazyDanych.AsElementModelu.Nazwa, stalaWartosc);
                            break;
                        case RodzajObiektuEnum.modelBiznesowy:
                            modelBiznesowyStalaWartosc = stalaWartosc;
                            break;
                    }
                }

                       
            }
        }
        #endregion

        #region AsystentImportu_Import

        /// <summary>
        /// Importuje dane z określonego pliku
        /// </summary>
        /// <param name="pai">Wkładka postepu pracy asystenta importu</param>
        /// <param name="aipn">Model prezentowania podsumowania działania asystenta importu w przypadku pomyślnego zakończenia</param>
        /// <param name="fileName">Ścieżka do źródłowego pliku importu</param>
        /// <returns>Zwraca informację o pomyślności importu</returns>
        public override bool Importuj(PostepAsystentaImportu pai, AsystentImportuPodsumowanieNowe aipn, string fileName)
        {
            // Per-file constants must exist before any stage reads a row.
            if (UtworzStaleWartosciWymiarowIMiarDlaPliku(fileName))
            {
                
                // Fresh row lists and a fresh tree, so results from an earlier file do not carry
                // over into this one.
                badRows = new Dictionary<int, string>();
                goodRows = new List<int>();
                agregat = new AsystentImportu_Agregat();
                
                // Odczytanie danych z pliku
                AsystentImportu_DostepSekwencyjnyDoPliku file = null;
                // The extension test is case-insensitive through ToLower. Every other extension
                // goes to the spreadsheet reader.
                if (fileName.ToLower().EndsWith(".csv"))
                    file = new AsystentImportu_DostepSekwencyjnyDoPlikuCSV(fileName, projektImportu.ZrodloDanych.SaNaglowkiKolumn, maksymalnyIndeksKolumny);
                else
                    file = new AsystentImportu_DostepSekwencyjnyDoPlikuXLS(fileName, projektImportu.ZrodloDanych.SaNaglowkiKolumn, maksymalnyIndeksKolumny);
                bool polaczono = false;
                if (file.Open())
                {

                    int iloscWierszy = 0;
                    
                    // The assignment inside the condition records whether the model's database was
                    // reached. If it was not, stage 1 is skipped, no row is classified and
                    // iloscWierszy stays 0.
                    if (polaczono = (model.SerwerDanych.Polaczony(model.NazwaSQLBazy) || model.SerwerDanych.Polacz(model.NazwaSQLBazy)))
                        iloscWierszy = TestujZawartoscPliku(pai, file);

                    bool importuj = true;
                    // The user is asked only when some row failed. Answering No skips stages 2 and
                    // 3, but the summary is still built.
                    if (badRows.Count > 0) importuj = (Lib.Komunikaty.ShowQuestionYesNo(Lang("NieWszystkieWierszePoprawneWPlikuImportowym")) == DialogResult.Yes);

                    int zapisanoWierszy = 0, iloscLisci = 0;
                    if (importuj)
                    {
                        // Rewinding is required because stage 1 has already read the file to the
                        // end.
                        file.Rewind();
                        // Stage 2 runs with a connection to the "MireMex" database. Stage 3 runs
                        // with the model's own database.
                        if ((model.SerwerDanych.Polaczony("MireMex") || model.SerwerDanych.Polacz("MireMex")))
                            iloscLisci = AgregujZawartoscPliku(pai, file, iloscWierszy);
                        if ((model.SerwerDanych.Polaczony(model.NazwaSQLBazy) || model.SerwerDanych.Polacz(model.NazwaSQLBazy)))
                            zapisanoWierszy = ZapiszZawartoscPliku(pai, agregat, ref zapisanoWierszy, ref iloscLisci);
                    }                 
                    
                    Node plik = aipn.DodajPlik(fileName, badRows.Count > 0);
                    // The reported count is the leaf count when aggregation merged rows. For
                    // example, 500 good rows folded into 120 leaves reports 120. With 0 leaves it
                    // falls back to 500.
                    aipn.DodajPodsumowanie(plik, goodRows.Count > iloscLisci && iloscLisci > 0 ? iloscLisci : goodRows.Count, zapisanoWierszy, badRows.Count);
                    if (badRows.Count > 0)
                    {
                        // Each rejected row is listed under its own error node with the text
                        // recorded in stage 1.
                        Node bledy = aipn.PrzygotujWezelBledow(plik);
                        foreach (int numerWiersza in badRows.Keys)
                            aipn.DodajBlednyWiersz(bledy, numerWiersza, badRows[numerWiersza]);
                    }
                    // Clears the progress line before the file is closed.
                    pai.UpdateRowInfo("", 0, 0);
                    file.Close();             

                }
                else
                    return false;
                // The result is false when the database could not be reached, and whenever any row
                // was rejected, even if the user chose to import the good rows anyway.
                return polaczono && (badRows.Count==0);                
            }
            else
                return false;         
        }

        /// <summary>
        /// Tworzy indeks atrybutów i miar, którym przekazywane są zawsze stałe wartości. Indeks uzupełniany jest o wartości stałe z poszczególnych plików.
        /// </summary>
        /// <param name="fileName">Ścieżka pliku importowego</param>
        /// <returns>Jeżeli udało się odczytać stałe wartości dla pliku, to true</returns>
        private bool UtworzStaleWartosciWymiarowIMiarDlaPliku(string fileName)
        {
            // New dictionaries are filled entry by entry, so per-file additions never change the
            // project-wide dictionaries.
            staleWartosciAtrybutowWymiarowDlaPliku = new Dictionary<string, string>();
            staleWartosciMiaryDlaPliku = new Dictionary<string, string>();

            // Przepisanie bez referencji do obiektu wartości niezmiennych dla wszystkich plików
            string key;
            foreach (string staleWartoscKey in staleWartosciAtrybutowWymiarow.Keys)
            {
                key = staleWartoscKey;
                staleWartosciAtrybutowWymiarowDlaPliku.Add(key, staleWartosciAtrybutowWymiarow[key]);
            }
            foreach (string staleWartoscKey in staleWartosciMiary.Keys)
            {
                key = staleWartoscKey;
                staleWartosciMiaryDlaPliku.Add(key, staleWartosciMiary[key]);
            }


            // Przetworzenie parametrów dynamicznych
            string stalaWartosc;
            // Only ObiektPlikuPytanie and ObiektPlikuSegment mappings depend on the file, so
            // PobierzWartosc receives the file name. Add throws if the name already holds a
            // project constant.
            foreach (Mapowanie mapowanie in projektImportu.MapowaneKolumny)
            {
                if (mapowanie.ObiektPliku is ObiektPlikuPytanie || mapowanie.ObiektPliku is ObiektPlikuSegment)
                {
                    stalaWartosc = PobierzWartosc(projektImportu, mapowanie, fileName, null);
                    switch (mapowanie.ObiektBazyDanych.AsElementModelu.RodzajObiektu)
                    {
                        case RodzajObiektuEnum.atrybutWymiaru:
                            staleWartosciAtrybutowWymiarowDlaPliku.Add(mapowanie.ObiektBazyDanych.AsElementModelu.Nazwa, stalaWartosc);
                            break;
                        case RodzajObiektuEnum.miara:
                            staleWartosciMiaryDlaPliku.Add(mapowanie.ObiektBazyDanych.AsElementModelu.Nazwa, stalaWartosc);
                            break;
                        case RodzajObiektuEnum.modelBiznesowy:
                            // This assigns the shared field rather than a per-file copy.
                            modelBiznesowyStalaWartosc = stalaWartosc;                            
                            break;
                    }
                }
            }        
            // No path in this method returns false.
            return true;
        }
        #endregion

        #region ETAPY PRACY ASYSTENTA IMPORTU

        #region Etap 1.
        /// <summary>
        /// Etap sprawdzania poprawności danych
        /// </summary>
        /// <param name="pai">Wkładka postepu pracy asystenta importu</param>
        /// <param name="file">Odwołanie do odczytywanego pliku csv / xls</param>
        /// <returns>Ilość wierszy w pliku</returns>
        private int TestujZawartoscPliku(PostepAsystentaImportu pai, AsystentImportu_DostepSekwencyjnyDoPliku file)
        {
            int ilosciWierszy = 0;
            // With headers, the first data record is numbered 2, so numbers follow the source
            // rows. Stage 2 starts from the same number, so its goodRows lookups match.
            int numerWiersza = projektImportu.ZrodloDanych.SaNaglowkiKolumn ? 2 : 1;
            while (file.ReadNextRecord())
            {
                string opisBledu = "";

                // Przygotówanie struktury wartości nazw atrybutów wymiarów + wersji treści przypisanych do nich
                object[][][] tablicaWymiarow = ZbudujStruktureWartosciAtrybutowWymiarow();
                // The checks are chained, and each runs only if the previous one passed. opisBledu
                // therefore holds the message of the first failure.
                bool trescWierszaPoprawna = TestujZawartoscPliku_PoprawnoscMapowaniaModelu(file, ref opisBledu);
                if (trescWierszaPoprawna)
                    trescWierszaPoprawna = TestujZawartoscPliku_PoprawnoscMapowaniaWymiarow(file, tablicaWymiarow, ref opisBledu);                
                if (trescWierszaPoprawna && model.PosiadaWersjonowanieMiar)
                    trescWierszaPoprawna = TestujZawartoscPliku_PoprawnoscMapowaniaWersji(file, tablicaWymiarow, ref opisBledu);                
                if (trescWierszaPoprawna)
                    trescWierszaPoprawna = TestujZawartoscPliku_PoprawnoscMapowaniaMiar(file, ref opisBledu);

                // Zakwalifikowanie wiersza albo do wierszy niepoprawnych, albo do poprawnych
                if (trescWierszaPoprawna) goodRows.Add(numerWiersza); else badRows.Add(numerWiersza, opisBledu);
                
                // Uaktualnienie postepu pracy asystenta importu
                if (numerWiersza % 100 == 0)
                {
                    pai.UpdateRowInfo(string.Format(Lang("TestowaniePoprawnosciWierszyZImportowanegoPlikuWiersz"), numerWiersza), 0, 0);
                    pai.Refresh();
                    Application.DoEvents();
                }
                // The count excludes the header offset, while numerWiersza includes it. For
                // example, 3 records with headers give numbers 2 to 4 and a count of 3.
                ilosciWierszy++;                
                numerWiersza = numerWiersza + 1;
            }
            return ilosciWierszy;
        }
        /// <summary>
        /// Weryfikuje poprawnosć mapowania modelu biznesowego dla wszystkich wierszy z pliku. Indeks mapowanego pola pliku oraz stała wartość muszą już być zainicjowane wcześniej.
        /// </summary>
        private bool TestujZawartoscPliku_PoprawnoscMapowaniaModelu(AsystentImportu_DostepSekwencyjnyDoPliku file, ref string opisBledu)
        {
            bool trescWierszaPoprawna = true;
            // Models that do not use a business model accept every row here.
            if (!model.ModelBiznesowyNiewykorzystywany)
            {
                // A mapped column takes precedence over the constant when both exist.
                object wartoscMB = modelBiznesowyStalaWartosc;
                if (modelBiznesowyIndeksMapowanejKolumny != int.MinValue)
                    wartoscMB = file[modelBiznesowyIndeksMapowanejKolumny];

                // A null value is tested as an empty string. The model's existence test alone
                // decides whether the row passes.
                trescWierszaPoprawna = model.CzyIstniejeObiektModeluBiznesowego(wartoscMB == null ? "" : wartoscMB.ToString(), null, true);
                if (!trescWierszaPoprawna)
                    opisBledu = Lang("BlednaWartoscModeluBiznesowego", (wartoscMB == null ? "" : wartoscMB.ToString()));
            }

            return trescWierszaPoprawna;
        }
        /// <summary>
        /// Przepisuje wartości atrybutów wymiarów z mapowanych pól pliku oraz atryubtów wymiarów z wartościami stałymi dla pliku i umieszcza wartości w tablicy wymiarów
        /// </summary>
        private bool TestujZawartoscPliku_PoprawnoscMapowaniaWymiarow(AsystentImportu_DostepSekwencyjnyDoPliku file
            , object[][][] tablicaWymiarow, ref string opisBledu)
        {
            bool trescWierszaPoprawna=true;
            int numerWymiaru = 0, numerAtrybutu = 0;           
            // Visits every cell row by row. Because the first test already covers every index
            // below Length, the loop ends as soon as numerWymiaru reaches Length.
            while(numerWymiaru < tablicaWymiarow.Length || (numerWymiaru == tablicaWymiarow.Length-1 && numerAtrybutu < tablicaWymiarow[numerWymiaru].Length-1))
            {
                // Cell [0] holds the attribute, and cell [1] receives this row's value.
                AtrybutWymiaru aw = (AtrybutWymiaru)tablicaWymiarow[numerWymiaru][numerAtrybutu][0];
                object wartoscAtrybutuWymiaru = null;
                // A per-file constant wins over a mapped column. An attribute mapped to neither
                // keeps null, which is left to the tree test.
                if (staleWartosciAtrybutowWymiarowDlaPliku.ContainsKey(aw.NazwaSQL))
                    wartoscAtrybutuWymiaru = staleWartosciAtrybutowWymiarowDlaPliku[aw.NazwaSQL];
                else if (indeksMapowanejKolumnyAtrybutuWymiaru.ContainsKey(aw.NazwaSQL))
                    wartoscAtrybutuWymiaru = file[indeksMapowanejKolumnyAtrybutuWymiaru[aw.NazwaSQL]];
                tablicaWymiarow[numerWymiaru][numerAtrybutu][1] = wartoscAtrybutuWymiaru;


                // Moves to the next dimension after its last attribute. For example, lengths 3 and
                // 1 visit (0,0), (0,1), (0,2) and (1,0).
                if (numerAtrybutu == tablicaWymiarow[numerWymiaru].Length - 1)
                {
                    numerWymiaru++;
                    numerAtrybutu = 0;
                }
                else
                    numerAtrybutu++;
            }

            if (model.PosiadaWersjonowanieMiar)
            {
                // Odczyt podanej wersji
                // Without a mapped version, version 1 is used. Decimal numbering writes it as 0.1,
                // which is stored as 1 in tenths.
                object wersja = null;
                // The version slot is filled after the loop and replaces whatever the loop wrote
                // into the last row of the table.
                if (staleWartosciAtrybutowWymiarowDlaPliku.ContainsKey("wersja"))
                    wersja = staleWartosciAtrybutowWymiarowDlaPliku["wersja"];
                else if (indeksMapowanejKolumnyAtrybutuWymiaru.ContainsKey("wersja"))
                    wersja = file[indeksMapowanejKolumnyAtrybutuWymiaru["wersja"]];
                else   
                    wersja = model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne && model.RodzajNumerowaniaWersjonowaniaMiar == RodzajNumerowaniaWersjonowaniaMiar.LiczbyZCzesciaDziesietna ? (object)0.1 : 1;

                // Przekształcenie wersji dla modeli z wersjonowaniem globalnym
                if (model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                    wersja = Model.OdczytajNumerWersji(wersja, model.RodzajWersjonowaniaMiar, model.RodzajNumerowaniaWersjonowaniaMiar);

                // Zapisanie tablicy
                tablicaWymiarow[tablicaWymiarow.Length - 1][0][1] = wersja;
            }

            // Each dimension's row is tested on its own. The test assigns opisBledu through out,
            // and the loop stops at the first failure.
            for (int numerDefinicjiWymiaru = 0; numerDefinicjiWymiaru < tablicaWymiarow.Length; numerDefinicjiWymiaru++)
                if (trescWierszaPoprawna && !model.TestujDrzewoWartosciAtrybutowWymiarow(tablicaWymiarow[numerDefinicjiWymiaru], out opisBledu))
                {
                    trescWierszaPoprawna = false;
                    break;
                }           
            return trescWierszaPoprawna;
        }
        /// <summary>
        /// Odczytuje i weryfikuje czy odczytana z pliku numer wersji treści jest aktualny.
        /// </summary>
        private bool TestujZawartoscPliku_PoprawnoscMapowaniaWersji(AsystentImportu_DostepSekwencyjnyDoPliku file
            , object[][][] tablicaWymiarow, ref string opisBledu)
        {
            
            // Odczytanie nr wersji i dławich
            int nrWersji = int.MinValue;            
            Dictionary<string, string> dlawy = new Dictionary<string, string>();
            // Splits the filled table into the version number and the other attribute values.
            for (int numerDefinicjiWymiaru = 0; numerDefinicjiWymiaru < tablicaWymiarow.Length; numerDefinicjiWymiaru++)
            {
                for (int numerDefinicjiAtrybutu = 0; numerDefinicjiAtrybutu < tablicaWymiarow[numerDefinicjiWymiaru].Length; numerDefinicjiAtrybutu++)
                {
                    AtrybutWymiaru aw = (AtrybutWymiaru)tablicaWymiarow[numerDefinicjiWymiaru][numerDefinicjiAtrybutu][0];
                    object wartoscAtrybutuWymiaru = tablicaWymiarow[numerDefinicjiWymiaru][numerDefinicjiAtrybutu][1];

                    if(aw.Nazwa=="wersja")
                        nrWersji = wartoscAtrybutuWymiaru == null ? int.MinValue : Conv.ToInt32(Conv.ToString(wartoscAtrybutuWymiaru).Replace(".", "").Replace(",", ""));
                    else
                        dlawy.Add(aw.NazwaSQL, Conv.ToString(wartoscAtrybutuWymiaru));
                }
            }

            // The model builds the query from this row's attribute values, and the scalar result
            // is converted to int.
            string zapytanie = model.UtworzZapytanieZwracajaceAktualnyNumerWersji(dlawy);
            int aktualnyNrWersji = Conv.ToInt32(model.SerwerDanych.ExecuteScalar(zapytanie));
            bool trescWierszaPoprawna = true;
            
            // If the result converts to int.MinValue, no version check applies and the row passes.
            if (aktualnyNrWersji != int.MinValue)
            {
                // On a mismatch, the message shows the current version. Natural numbering prints
                // it as is. Decimal numbering divides by 10 and uses a dot, so 12 becomes "1.2".
                if (nrWersji != int.MinValue && nrWersji != aktualnyNrWersji)
                {
                    trescWierszaPoprawna = false;
                    opisBledu = string.Format(Lang("ProbaZapisaniaNaNieaktualnaWersje")
                        , (model.RodzajNumerowaniaWersjonowaniaMiar == RodzajNumerowaniaWersjonowaniaMiar.LiczbyNaturalne ? aktualnyNrWersji.ToString() : Conv.ToString(Math.Round((double)aktualnyNrWersji / 10, 2)).Replace(",", ".")));
                }
                // A row without a version is rejected whenever a current version exists.
                if (nrWersji == int.MinValue)
                {
                    trescWierszaPoprawna = false; 
                    opisBledu = Lang("NiePodanoWersji");
                }    
            }            
            return trescWierszaPoprawna;
        }
        /// <summary>
        /// Weryfikuje czy wszystkie zmapowane dane liczbowe mogą być zamienione na typ liczbowy.
        /// </summary>
        /// <param name="file">Plik do weryfikacji</param>
        private bool TestujZawartoscPliku_PoprawnoscMapowaniaMiar(AsystentImportu_DostepSekwencyjnyDoPliku file, ref string opisBledu)
        {
            bool trescWierszaPoprawna = true;
            
            // Odczyt berzących się wartości liczbowych miar
            foreach (Measure miara in model.MiaryFizyczne)
            {
                object wartoscMiary;
                // Runs only when TraktujPusteKomorkiJako0 is off. With that setting on, empty
                // measure cells pass here and are left to the conversion in stage 2.
                if (zmapowaneMiary.Contains(miara.NazwaSQL) && !MenadzerKonfiguracji.Instance.Consts.TraktujPusteKomorkiJako0)
                {
                    wartoscMiary = null;
                    // A per-file constant wins over a mapped column, the same precedence stage 2
                    // uses.
                    if (staleWartosciMiaryDlaPliku.ContainsKey(miara.NazwaSQL))
                        wartoscMiary = staleWartosciMiaryDlaPliku[miara.NazwaSQL];
                    else if (indeksMapowanejKolumnyMiary.ContainsKey(miara.NazwaSQL))
                        wartoscMiary = file[indeksMapowanejKolumnyMiary[miara.NazwaSQL]];

                    // Both null and Type.Missing count as an empty cell.
                    if (wartoscMiary == null || wartoscMiary == Type.Missing)
                    {
                        trescWierszaPoprawna = false;
                        opisBledu = Lang("MiaraNieMozeMiecWartosciPustej", miara.Nazwa);
                        // The first empty measure ends the check and names that measure in the
                        // message.
                        break;
                    }
                }
            }

            return trescWierszaPoprawna;
        }
        #endregion

        #region Etap 2.
        /// <summary>
        /// Agreguje zawartość pliku aby w efektownym zapisywaniu nie wykonywać kilku zapisów tych samych komórek
        /// </summary>
        /// <param name="pai">Wkładka postepu pracy asystenta importu</param>
        /// <param name="file">Odwołanie do odczytywanego pliku csv / xls</param>
        /// <param name="iloscWierszy">Ilosć wierszy w pliku - testowane w etapie 1. pracy asystenta importu</param>
        private int AgregujZawartoscPliku(PostepAsystentaImportu pai, AsystentImportu_DostepSekwencyjnyDoPliku file, int iloscWierszy)
        {
            int iloscLisci = 0;

            // Cache d'listy elementów modelu biznesowego i listy wartości wymiarów 
            // cache znacząco przyśpiesza dodawanie elementów modelu biznesowego i wymiaraów, ale zwiększa wykorzystanie pamięci komputera
            Dictionary<string, int> cacheModeluBiznesowego = new Dictionary<string, int>();
            // Cache shape is attribute NazwaSQL, then parent identifier, then value text, then
            // identifier. The same text under different parents gets separate entries.
            Dictionary<string, Dictionary<int, Dictionary<string, int>>> cacheWymiarow = new Dictionary<string, Dictionary<int, Dictionary<string, int>>>();
            Dictionary<int, object> time = new Dictionary<int, object>();
            // Same starting number as stage 1, so the goodRows lookup refers to the same rows.
            int numerWiersza = projektImportu.ZrodloDanych.SaNaglowkiKolumn ? 2 : 1;
            while (file.ReadNextRecord())
            {
                // Zapis tylko wierszy, które uznano za poprawne
                if (goodRows.Contains(numerWiersza))
                {                   
                    Dictionary<AtrybutWymiaru, int> identyfikatoryAtrybotowWymiaru = new Dictionary<AtrybutWymiaru,int>();
                    // A new version attribute for each row. It becomes the last key in the row's
                    // identifier dictionary.
                    awWersja = new AtrybutWymiaru(model, null, "wersja", TypWartosci.twLiczba, false, false);

                    #region Przetworzenie wartości modelu biznesowego

                    // Resolves the business-model identifier, creating the object on the server if
                    // needed. Results are cached by text.
                    int identyfikatorModeluBiznesowego = AgregujZawartoscPliku_OdczytajIdentyfikatorModeluBiznesowego(file, cacheModeluBiznesowego);

                    #endregion

                    #region Przetworzenie wartości atrybutów wymiarów

                    // When a business model is in use, a row without a valid identifier is dropped
                    // without an error entry.
                    bool kontynuuj = model.ModelBiznesowyNiewykorzystywany || (identyfikatorModeluBiznesowego != int.MinValue);                    
                    if(kontynuuj)
                        kontynuuj = AgregujZawartoscPliku_OdczytajIdentyfikatoryAtrybutowWymiarow(file, cacheWymiarow, identyfikatoryAtrybotowWymiaru);                    
                    

                    #endregion

                    #region Zagregowanie wartości miar pod odczytane nazwy atrybutów wymiarów

                    // Jeżeli wszystko w porządku, to dodanie danych do zagregowanej struktury
                    if(kontynuuj)                    
                        iloscLisci = AgregujZawartoscPliku_Agreguj(file, iloscLisci, identyfikatoryAtrybotowWymiaru, identyfikatorModeluBiznesowego);

                    #endregion

                }
                // Uaktualnienie postepu pracy asystenta importu
                if (numerWiersza % 100 == 0)
                {
                    // Here progress shows the row number against the total counted in stage 1.
                    pai.UpdateRowInfo(Lang("AgregowanieWierszyZImportowanegoPliku"), numerWiersza, iloscWierszy);
                    pai.Refresh();
                    Application.DoEvents();
                }

                numerWiersza++;
            }
            return iloscLisci;
        }
        /// <summary>
        /// Odczytuje wartości modelu biznesowego z wartości mapowanego pola lub statciej wartości
        /// </summary>
        private int AgregujZawartoscPliku_OdczytajIdentyfikatorModeluBiznesowego(AsystentImportu_DostepSekwencyjnyDoPliku file, Dictionary<string, int> cacheModeluBiznesowego)
        {
            // int.MinValue is returned when the business model is unused or the value is empty.
            // The caller then drops the row.
            int identyfikatorModeluBiznesowego = int.MinValue;    
            if (!model.ModelBiznesowyNiewykorzystywany)
            {
                object wartoscMB = modelBiznesowyStalaWartosc;
                if (modelBiznesowyIndeksMapowanejKolumny != int.MinValue)
                    wartoscMB = file[modelBiznesowyIndeksMapowanejKolumny];

                if (wartoscMB != null && wartoscMB != Type.Missing)
                {
                    // Cached by text, so each distinct value reaches the server once per file. The
                    // returned identifier is cached whatever it is.
                    if (!cacheModeluBiznesowego.ContainsKey(wartoscMB.ToString()))
                    {
                        identyfikatorModeluBiznesowego = ZapiszModelBiznesowy(wartoscMB);
                        cacheModeluBiznesowego.Add(wartoscMB.ToString(), identyfikatorModeluBiznesowego);
                    }
                    else
                        identyfikatorModeluBiznesowego = cacheModeluBiznesowego[wartoscMB.ToString()];
                }
            }
            return identyfikatorModeluBiznesowego;
        }
        /// <summary>
        /// Odczytuje identyfikatory wartości atrybutów wymiarów i zapisuje je do słownika, którego to klucze są atrybutami wymiarów
        /// </summary>
        private bool AgregujZawartoscPliku_OdczytajIdentyfikatoryAtrybutowWymiarow(AsystentImportu_DostepSekwencyjnyDoPliku file,
            Dictionary<string, Dictionary<int, Dictionary<string, int>>> cacheWymiarow, Dictionary<AtrybutWymiaru, int> identyfikatoryAtrybotowWymiaru)
        {     
            bool kontynuuj = true;
            // Each dimension's chain is walked from its top attribute down through
            // AtrybutPodrzedny. Each level's identifier becomes the parent key of the next level.
            foreach (Wymiar wymiar in model.Wymiary)
            {
                // The top attribute is looked up under parent identifier int.MinValue.
                int identyfikatorWymiaru = int.MinValue;
                WartoscAtrybutuWymiaru wartoscAtrybutuWymiaruNadrzedna = null;
                AtrybutWymiaru atrybutWymiaru = wymiar.AtrybutWymiaru;
                while (atrybutWymiaru != null && kontynuuj)
                {
                    int identyfikatorAtrybutuNadrzednego = identyfikatorWymiaru;
                    WartoscAtrybutuWymiaru weWartoscAtrybutuWymiaruNadrzedna = wartoscAtrybutuWymiaruNadrzedna;

                    // Cache levels are created lazily, the first time an attribute or parent
                    // identifier appears.
                    if (!cacheWymiarow.ContainsKey(atrybutWymiaru.NazwaSQL))
                        cacheWymiarow.Add(atrybutWymiaru.NazwaSQL, new Dictionary<int, Dictionary<string, int>>());
                    if (!cacheWymiarow[atrybutWymiaru.NazwaSQL].ContainsKey(identyfikatorAtrybutuNadrzednego))
                        cacheWymiarow[atrybutWymiaru.NazwaSQL].Add(identyfikatorAtrybutuNadrzednego, new Dictionary<string, int>());

                    object wartoscAtrybutuWymiaru = null;
                    // A per-file constant wins over a mapped column.
                    if (staleWartosciAtrybutowWymiarowDlaPliku.ContainsKey(atrybutWymiaru.NazwaSQL))
                        wartoscAtrybutuWymiaru = staleWartosciAtrybutowWymiarowDlaPliku[atrybutWymiaru.NazwaSQL];
                    else if (indeksMapowanejKolumnyAtrybutuWymiaru.ContainsKey(atrybutWymiaru.NazwaSQL))
                        wartoscAtrybutuWymiaru = file[indeksMapowanejKolumnyAtrybutuWymiaru[atrybutWymiaru.NazwaSQL]];

                    // Jeżeli wskazana wartość atrybutu wymiaru, to brane pod uwagę jest ustawienie  - KonwersjeTypówAsystentImportu,                     
                    // które konwertuje puste wartości liczbowe na 0, a puste wartości znakowe na ""
                    if((wartoscAtrybutuWymiaru == null || wartoscAtrybutuWymiaru == Type.Missing) && !MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypowAsystentImportu)
                        kontynuuj = false;
                    else
                    {
                        // With type conversion on, an empty cell becomes "" for text attributes
                        // and 0 for every other type, then goes through the same lookup.
                        if ((wartoscAtrybutuWymiaru == null || wartoscAtrybutuWymiaru == Type.Missing) && MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypowAsystentImportu)
                        {
                            if (atrybutWymiaru.TypWartosci == TypWartosci.twTekst) 
                                wartoscAtrybutuWymiaru = ""; 
                            else 
                                wartoscAtrybutuWymiaru = 0; 
                        }
                        // The cache is keyed by ToString, so 0 and "0" share an entry.
                        if (cacheWymiarow[atrybutWymiaru.NazwaSQL][identyfikatorAtrybutuNadrzednego].ContainsKey(wartoscAtrybutuWymiaru.ToString()))
                            identyfikatorWymiaru = cacheWymiarow[atrybutWymiaru.NazwaSQL][identyfikatorAtrybutuNadrzednego][wartoscAtrybutuWymiaru.ToString()];
                        else
                        {
                            // On a cache miss the manager resolves the value with its parent
                            // attribute and identifier. The result is cached even when it is
                            // int.MinValue, so the same value is not looked up again in this file.
                            identyfikatorWymiaru = MenadzerModelu.Instance.PobierzIdentyfikatorPozycjiAtrybutuWymiaru(model
                                , model.NazwaSQL, atrybutWymiaru.NazwaSQL, wartoscAtrybutuWymiaru.ToString()
                                , atrybutWymiaru.TypWartosci, (atrybutWymiaru.AtrybutNadrzedny == null ? null : atrybutWymiaru.AtrybutNadrzedny.NazwaSQL)
                                , identyfikatorAtrybutuNadrzednego, atrybutWymiaru.Wymiar.Wspolny, atrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy, model.PosiadaKontroleUprawnien);
                            cacheWymiarow[atrybutWymiaru.NazwaSQL][identyfikatorAtrybutuNadrzednego].Add(wartoscAtrybutuWymiaru.ToString(), identyfikatorWymiaru);
                        }

                        // Weryfikacja uprawnień do dopisania wartości atrybutu wymiaru
                        if (model.PosiadaKontroleUprawnien && atrybutWymiaru.AtrybutPodrzedny == null && identyfikatorWymiaru != int.MinValue)
                            if (!miejsceDoceloweModel.Uprawnienia.UprawnieniaAtrybutowWymiaru[atrybutWymiaru.NazwaSQL][identyfikatorWymiaru])
                                kontynuuj = false;
                               
                        // Links this level's value to the previous level's value, in both
                        // directions, as the chain descends.
                        wartoscAtrybutuWymiaruNadrzedna = new WartoscAtrybutuWymiaru(null, atrybutWymiaru.NazwaSQL, atrybutWymiaru.TypWartosci, identyfikatorWymiaru, wartoscAtrybutuWymiaru.ToString(), int.MinValue, atrybutWymiaru.Wymiar.WymiarCzasu);
                        wartoscAtrybutuWymiaruNadrzedna.WartoscAtrybutuWymiaruNadrzedna = weWartoscAtrybutuWymiaruNadrzedna;
                        if (weWartoscAtrybutuWymiaruNadrzedna != null)
                            weWartoscAtrybutuWymiaruNadrzedna.WartosciAtrybutuWymiaruPodrzedne.Add(wartoscAtrybutuWymiaruNadrzedna);
                        
                        // An invalid identifier or a denied permission stops the row. Because the
                        // while condition tests kontynuuj, the chains of any remaining dimensions
                        // are not walked either.
                        if (identyfikatorWymiaru == int.MinValue)
                            kontynuuj = false;
                        else if (kontynuuj)
                        {
                            if (atrybutWymiaru.AtrybutPodrzedny == null)
                            {
                                // Only the bottom attribute's identifier is recorded, one entry
                                // per dimension. The levels above it are implied by the chain.
                                identyfikatoryAtrybotowWymiaru.Add(atrybutWymiaru, identyfikatorWymiaru);
                                atrybutWymiaru = null;
                            }
                            else
                                atrybutWymiaru = atrybutWymiaru.AtrybutPodrzedny;                            
                        }
                    }
                }

            }
            

            // Same version rules as stage 1, kept as a string.
            if (model.PosiadaWersjonowanieMiar)
            {
                // Odczyt podanej wersji
                // Without a mapped version, version 1 is used. Decimal numbering writes it as 0.1,
                // which is stored as 1 in tenths.
                string wersja = null;
                if (staleWartosciAtrybutowWymiarowDlaPliku.ContainsKey("wersja"))
                    wersja = staleWartosciAtrybutowWymiarowDlaPliku["wersja"];
                else if (indeksMapowanejKolumnyAtrybutuWymiaru.ContainsKey("wersja"))
                    wersja = Conv.ToString(file[indeksMapowanejKolumnyAtrybutuWymiaru["wersja"]]);
                else   
                    wersja = model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne && model.RodzajNumerowaniaWersjonowaniaMiar == RodzajNumerowaniaWersjonowaniaMiar.LiczbyZCzesciaDziesietna ? "0.1" : "1";

                // Przekształcenie wersji dla modeli z wersjonowaniem globalnym
                if (model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                    wersja = Conv.ToString(Model.OdczytajNumerWersji(wersja, model.RodzajWersjonowaniaMiar, model.RodzajNumerowaniaWersjonowaniaMiar));
                
                // Zapisanie tablicy
                identyfikatoryAtrybotowWymiaru.Add(awWersja, Conv.ToInt32(wersja));          
            }            
            return kontynuuj;
        }
        /// <summary>
        /// Aktualizuje strukturę zagregaowanych danych liczbowych wartościami odczytanymi z pliku
        /// </summary>
        private int AgregujZawartoscPliku_Agreguj(AsystentImportu_DostepSekwencyjnyDoPliku file, int iloscLisci
            , Dictionary<AtrybutWymiaru, int> identyfikatoryAtrybotowWymiaru, int identyfikatorModeluBiznesowego)
        {
            // The local variable starts at the root and is moved down one level per key. The field
            // itself stays at the root.
            AsystentImportu_Agregat agregat = this.agregat;
            if (!model.ModelBiznesowyNiewykorzystywany)
            {
                // The business-model level comes first. Then there is one level per dictionary
                // entry, in the dictionary's enumeration order: dimension leaves, then the
                // version.
                if (!agregat.Child.ContainsKey(identyfikatorModeluBiznesowego))
                    agregat.Child.Add(identyfikatorModeluBiznesowego, new AsystentImportu_Agregat(agregat, null, identyfikatorModeluBiznesowego));
                agregat = agregat.Child[identyfikatorModeluBiznesowego];
            }
            foreach (AtrybutWymiaru atrybutWymiaru in identyfikatoryAtrybotowWymiaru.Keys)
            {
                // Children are keyed by identifier only, so each dimension is distinguished by its
                // depth in the tree, not by the key.
                if (!agregat.Child.ContainsKey(identyfikatoryAtrybotowWymiaru[atrybutWymiaru]))
                    agregat.Child.Add(identyfikatoryAtrybotowWymiaru[atrybutWymiaru], new AsystentImportu_Agregat(agregat, atrybutWymiaru, identyfikatoryAtrybotowWymiaru[atrybutWymiaru]));
                agregat = agregat.Child[identyfikatoryAtrybotowWymiaru[atrybutWymiaru]];  
            }                   
            
            // The first row to reach this combination copies its values into the leaf. Later rows
            // merge into them.
            if (agregat.Miary == null)
            {
                agregat.Miary = new Dictionary<string, double>();
                foreach (Measure ms in model.MiaryFizyczne)
                {
                    Measure miara = ms;
                    if (zmapowaneMiary.Contains(miara.NazwaSQL))
                    {                        
                        // Measures without write permission are skipped both here and in the merge
                        // below, so the indexer there never looks up a key that was left out.
                        if (model.PosiadaKontroleUprawnien && !miejsceDoceloweModel.Uprawnienia.UprawnieniaMiar[miara.NazwaSQL].Zapis)
                        {
                            continue;
                        }

                        object wartoscMiary = null;
                        if (staleWartosciMiaryDlaPliku.ContainsKey(miara.NazwaSQL))
                            wartoscMiary = staleWartosciMiaryDlaPliku[miara.NazwaSQL];
                        else if (indeksMapowanejKolumnyMiary.ContainsKey(miara.NazwaSQL))
                            wartoscMiary = file[indeksMapowanejKolumnyMiary[miara.NazwaSQL]];

                        agregat.Miary.Add(miara.NazwaSQL, Conv.ToDouble(wartoscMiary, false, 0));
                    }
                }
                // The leaf count grows only when a new combination is created.
                iloscLisci++;
            }
            else
            {
                foreach (Measure ms in model.MiaryFizyczne)
                {
                    Measure miara = ms;
                    if (zmapowaneMiary.Contains(miara.NazwaSQL))
                    {
                        if (model.PosiadaKontroleUprawnien && !miejsceDoceloweModel.Uprawnienia.UprawnieniaMiar[miara.NazwaSQL].Zapis)
                        {
                            continue;
                        }

                        object wartoscMiary = null;
                        if (staleWartosciMiaryDlaPliku.ContainsKey(miara.NazwaSQL))
                            wartoscMiary = staleWartosciMiaryDlaPliku[miara.NazwaSQL];
                        else if (indeksMapowanejKolumnyMiary.ContainsKey(miara.NazwaSQL))
                            wartoscMiary = file[indeksMapowanejKolumnyMiary[miara.NazwaSQL]];


                        // Merge examples: Sum of 5 then 7 gives 12, Min gives 5 and Max gives 7.
                        // Count and any other type add the value the same way as Sum.
                        switch (miara.TypAgregacji)
                        {   
                            case TypAgregacjiMiary.Sum:
                                agregat.Miary[miara.NazwaSQL] = Conv.ToDouble(wartoscMiary, false, 0) + agregat.Miary[miara.NazwaSQL];
                                break;

                            case TypAgregacjiMiary.Min:
                            	agregat.Miary[miara.NazwaSQL] = System.Math.Min(Conv.ToDouble(wartoscMiary, false, 0), agregat.Miary[miara.NazwaSQL]);
                            	break;

                            case TypAgregacjiMiary.Max:
                                agregat.Miary[miara.NazwaSQL] = System.Math.Max(Conv.ToDouble(wartoscMiary, false, 0), agregat.Miary[miara.NazwaSQL]);
                                break;

                            case TypAgregacjiMiary.Count:
                                agregat.Miary[miara.NazwaSQL] = Conv.ToDouble(wartoscMiary, false, 0) + agregat.Miary[miara.NazwaSQL];
                                break;

                            default:
                                agregat.Miary[miara.NazwaSQL] = Conv.ToDouble(wartoscMiary, false, 0) + agregat.Miary[miara.NazwaSQL];
                                break;
                        }
                    }
                }
            }

            return iloscLisci;
        }
        #endregion

        #region Etap 3.
        /// <summary>
        /// Zapisuje zagregowane dane do model aoraz umieszcz
        /// </summary>
        /// <param name="pai">Wkładka postepu pracy asystenta importu</param>
        /// <param name="agregat">Zagregowane dane do zapisu</param>
        /// <param name="numerLiscia">Ilosć zapisanych kombinacji</param>
        /// <param name="iloscLisci">Ilość wszystkich kombinacji do zapisu</param>
        private int ZapiszZawartoscPliku(PostepAsystentaImportu pai, AsystentImportu_Agregat agregat, ref int numerLiscia, ref int iloscLisci)
        {
            int zapisanychWierszy = 0;
            // Depth-first walk. Only nodes with no children and with measure values count as
            // leaves.
            if (agregat.Child.Count > 0)
            {
                foreach (int i in agregat.Child.Keys)
                    zapisanychWierszy += ZapiszZawartoscPliku(pai, agregat.Child[i], ref numerLiscia, ref iloscLisci);
            }
            else if (agregat.Miary != null)
            {
                // Counts every leaf visited, whether or not the save succeeds. The counter drives
                // the progress display.
                numerLiscia++;               

                int identyfikatorModeluBiznesowego = int.MinValue;
                
                Dictionary<AtrybutWymiaru, int> identyfikatoryAtrybotowWymiaru = new Dictionary<AtrybutWymiaru, int>();
                Dictionary<Measure, object> wartosciMiar = new Dictionary<Measure, object>();

                // Walks up to the root. Attribute nodes give attribute-identifier pairs, and a
                // node without an attribute but with a valid index gives the business-model
                // identifier.
                for (AsystentImportu_Agregat agr = agregat; agr != null; agr = agr.Parent)
                    if (agr.AtrybutWymiaru != null)
                        identyfikatoryAtrybotowWymiaru.Add(agr.AtrybutWymiaru, agr.Index);
                    else if (agr.AtrybutWymiaru == null && agr.Index != int.MinValue)
                        identyfikatorModeluBiznesowego = agr.Index;

                // Measure values are collected in MiaryFizyczne order, only for keys the leaf
                // holds.
                foreach (Measure m in model.MiaryFizyczne)
                    if (agregat.Miary.ContainsKey(m.NazwaSQL))
                        wartosciMiar.Add(m, Conv.ToDouble(agregat.Miary[m.NazwaSQL], false, 0));

                // Only leaves whose save reports success are counted in the return value.
                if (MenadzerModelu.Instance.ZapisywanieDanych_ZapiszWiersz(model, identyfikatoryAtrybotowWymiaru, identyfikatorModeluBiznesowego, wartosciMiar))
                    zapisanychWierszy++;

                // Uaktualnienie postepu pracy asystenta importu
                if (numerLiscia % 10 == 0)
                {
                    pai.UpdateRowInfo(Lang("ZapisywanieWierszyZImportowanegoPliku"), numerLiscia, iloscLisci);
                    pai.Refresh();
                    Application.DoEvents();
                }

            }
            return zapisanychWierszy;
        }
        #endregion

        #region METODY POMOCNICZE
        /// <summary>
        /// Przygotowuje strukturę tablicy do weryfikacji atrybutu wymiaru w celu uzupełnienia jej w eetaoie 1. pracy asystenta importu
        /// </summary>
        private object[][][] ZbudujStruktureWartosciAtrybutowWymiarow()
        {            
            // Zbudowanie tablicy do sprawdzenia poprawności danych atrybutu wymiaru i przypisanych z nim wersji treści
            object[][][] tablicaWymiarow = new object[model.Wymiary.Count + (model.PosiadaWersjonowanieMiar?1:0)][][];
            int numerWymiaru = 0, ileAtrybutow=0, numerAtrybutu=0;
            AtrybutWymiaru aw;
            for (; numerWymiaru < model.Wymiary.Count; numerWymiaru++)
            {
                ileAtrybutow = 0;
                aw = model.Wymiary[numerWymiaru].AtrybutWymiaru;
                // The chain is counted first so the row array can be sized. It is then walked
                // again to fill the pairs in top-down order.
                while (aw != null)
                {
                    ileAtrybutow++;
                    aw = aw.AtrybutPodrzedny;
                }
                tablicaWymiarow[numerWymiaru] = new object[ileAtrybutow][];                

                numerAtrybutu = 0;
                aw = model.Wymiary[numerWymiaru].AtrybutWymiaru;
                while (aw != null)
                {
                    object[] pole = new object[2];
                    pole[0] = aw;
                    pole[1] = null;
                    tablicaWymiarow[numerWymiaru][numerAtrybutu] = pole;
                    numerAtrybutu++;
                    aw = aw.AtrybutPodrzedny;
                }
                
            }                

            // Odczyt wdrażanej wersji
            if (model.PosiadaWersjonowanieMiar)
            {
                // The version row holds one pair, with a new synthetic attribute named "wersja"
                // and no value yet.
                tablicaWymiarow[tablicaWymiarow.Length - 1] = new object[1][];
                object[] pole = new object[2];
                pole[0] = new AtrybutWymiaru(model, null, "wersja", TypWartosci.twLiczba, false, false);                
                pole[1] = null;
                tablicaWymiarow[tablicaWymiarow.Length - 1][0] = pole;                
            }

            // Do powyższej tablicy uzupełnianie są w etapie testowania wartości odczytane z mapowanych pól pliku
            return tablicaWymiarow;
        }
        /// <summary>
        /// Zapisuje obiekt modelu biznesowego - operacja zapisu jest niezwykle czasochłonna
        /// </summary>
        /// <param name="wartoscMB">Nazwa obiektu modeluy biznesowego do zapisania lub zaaktualizowania</param>
        private int ZapiszModelBiznesowy(object wartoscMB)
        {
            // An empty value returns int.MinValue without a server call. Otherwise the server
            // returns the identifier, with true passed as the last argument.
            if (wartoscMB == null || wartoscMB == Type.Missing)
                return int.MinValue;
            else
                return model.SerwerDanych.Instance.PobierzIdentyfikatorObiektuModeluBiznesowego(model, wartoscMB.ToString(), true);            
        }
        #endregion

        #endregion


        #endregion
    }
}
