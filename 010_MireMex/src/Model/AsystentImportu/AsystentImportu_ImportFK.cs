/*
 * Loads a CSV, spreadsheet or plugin-filtered file into one database table, making two passes over
 * the same sequential reader. The first pass checks each record's mapped values against the target
 * column types and sorts row numbers into goodRows and badRows. If any row failed, the user is
 * asked whether to go on. The save pass then optionally deletes existing rows that match the good
 * rows on the configured columns, and inserts each good row with a generated SQL statement.
 * badRows and goodRows are rebuilt on every Importuj call and link the two passes, so checking
 * must finish before saving starts; the outcome is written into the import summary tree.
 */
using System;
using System.Collections.Generic;
using MireMex.Model.AsystentImportu.ProjektImportu;
using MireMex.Model.Serwery;
using MireMex.Model.Struktura;
using System.Windows.Forms;
using MireMex.Plugins;
using System.Globalization;


namespace MireMex.Model.AsystentImportu
{
    using Mapowanie = MireMex.Model.AsystentImportu.ProjektImportu.Mapowanie;
    class AsystentImportu_ImportFK : AsystentImportu_Import
    {
        /// <summary>
        /// This flag is passed on only to the filter-based reader.
        /// </summary>
        private bool _transakcje;
        ISerwerDanych serwerDanych;
        ProjektImportu.ProjektImportu projektImportu;
        /// <summary>
        /// This is null when the destination is not a table; the factory creates this class only
        /// for table destinations.
        /// </summary>
        MiejsceDoceloweTabela miejsceDoceloweTabela;
        /// <summary>
        /// Maps a row number to the message of its failing value.
        /// </summary>
        private Dictionary<int, string> badRows;
        /// <summary>
        /// Holds the row numbers that passed checking. The save pass looks rows up here, so its
        /// numbering must match the checking pass.
        /// </summary>
        private List<int> goodRows;
        public AsystentImportu_ImportFK(ISerwerDanych serwerDanych, ProjektImportu.ProjektImportu projektImportu, bool transakcje)
        {
            _transakcje = transakcje;
            this.serwerDanych = serwerDanych;
            this.projektImportu = projektImportu;
            this.miejsceDoceloweTabela = projektImportu.MiejsceDocelowe as MiejsceDoceloweTabela;
        }
        /// <summary>
        /// Returns true only if a database connection was made and no row failed. Even when the
        /// user agrees to save the good rows of a file with errors, the result is false.
        /// </summary>
        public override bool Importuj(PostepAsystentaImportu pai,  AsystentImportuPodsumowanieNowe aipn, string fileName)
        {
            int rowsSaved = 0;
            badRows = new Dictionary<int,string>();
            goodRows = new List<int>();
            AsystentImportu_DostepSekwencyjnyDoPliku asd = null;
            // A named filter is used only when the filter manager returns it with a live instance.
            // Otherwise the reader is chosen by file extension.
            if (!String.IsNullOrEmpty(projektImportu.ZrodloDanych.NazwaFiltra))
            {
                FiltrInfo fi = MenadzerFiltrow.Instance.Pobierz(projektImportu.ZrodloDanych.NazwaFiltra);
                if (fi != null)
                    if (fi.Instance != null)
                        asd = new AsystentImportu_DostepSekwencyjnyDoPlikuPoprzezFiltr(fileName, _transakcje, fi.Instance);
            }
            if (asd == null)
            if (fileName.ToLower().EndsWith(".csv"))
                {
                    asd = new AsystentImportu_DostepSekwencyjnyDoPlikuCSV(fileName, projektImportu.ZrodloDanych.SaNaglowkiKolumn, projektImportu.MapowaneKolumny.Count-1);
                }
                else
                {
                    asd = new AsystentImportu_DostepSekwencyjnyDoPlikuXLS(fileName, projektImportu.ZrodloDanych.SaNaglowkiKolumn, projektImportu.MapowaneKolumny.Count-1);
                }
            bool polaczono = false;
            // If the reader cannot open, nothing is added to the summary and false is returned.
            if (asd.Open())
            {
                int rowCounter = 0;
                // An existing connection to the target database is reused; otherwise a new one is
                // opened. Both paths disconnect afterwards.
                if (serwerDanych.Polaczony(miejsceDoceloweTabela.NazwaBazyDanych) || serwerDanych.Polacz(miejsceDoceloweTabela.NazwaBazyDanych))
                {
                    polaczono = true;
                    rowCounter = TestujZawartoscPliku(pai, fileName, asd);
                    // After a cancel during checking, nothing is saved and nothing is added to the
                    // summary.
                    if (!pai.Canceled)
                    {
                        bool saveFile = true;
                        // Answering No skips saving, but the file and its bad rows are still
                        // reported.
                        if (badRows.Count > 0)
                            saveFile = Lib.Komunikaty.ShowQuestionYesNo(Lang("NieWszystkieWierszePoprawneWPlikuImportowym")) == System.Windows.Forms.DialogResult.Yes;
                        if (saveFile)
                        {
                            // Checking has used up the reader, so it is rewound before the save
                            // pass.
                            asd.Rewind();
                            rowsSaved = ZapiszZawartoscPliku(pai, fileName, asd);
                        }
                        // The file node is flagged when any row failed. It then gets the good,
                        // saved and bad counts, and one child node per bad row.
                        Aga.Controls.Tree.Node nodeFile = aipn.DodajPlik(fileName, badRows.Count > 0);
                        aipn.DodajPodsumowanie(nodeFile, goodRows.Count, rowsSaved, badRows.Count);
                        if (badRows.Count > 0)
                        {
                            Aga.Controls.Tree.Node nodeBledy = aipn.PrzygotujWezelBledow(nodeFile);
                            foreach (int i in badRows.Keys)
                                aipn.DodajBlednyWiersz(nodeBledy, i, badRows[i]);
                        }
                        pai.UpdateRowInfo("", 0, 0);
                    }
                    serwerDanych.Rozlacz();
                }
                asd.Close();
            }
            return polaczono && badRows.Count==0;
        }
        /// <summary>
        /// Counts records read. Row numbers start at 2 when the file has column headers, so they
        /// line up with sheet lines. If several columns fail in one row, only the last message is
        /// kept.
        /// </summary>
        private int TestujZawartoscPliku(PostepAsystentaImportu pai,  string fileName, AsystentImportu_DostepSekwencyjnyDoPliku file)
        {
            int rowsTested = 0;
            int numerWiersza = (projektImportu.ZrodloDanych.SaNaglowkiKolumn ? 2 : 1);
            while (file.ReadNextRecord())
            {
                    string badValue = "";
                    bool goodRow = true;
                    foreach (Mapowanie mapowanaKolumna in projektImportu.MapowaneKolumny)
                    {
                        string value = PobierzWartosc(projektImportu, mapowanaKolumna, fileName, file);
                        // Empty values skip type checks. Only columns named "rok" or "mc"
                        // (trimmed, any case) reject an empty value.
                        if (!String.IsNullOrEmpty(value))
                            switch (mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.TypWartosci)
                            {
                                case TypWartosci.twLiczba:
                                    int dummyInt=0;
                                    // Parsing without an explicit culture follows the current
                                    // culture.
                                    if (!int.TryParse(value, out dummyInt))
                                    {
                                        badValue = String.Format(Lang("bladWartoscInt"), numerWiersza+1, mapowanaKolumna.ObiektPliku.AsKolumna.IndeksKolumny + 1, value);
                                        goodRow = false;
                                    }
                                    break;
                                case TypWartosci.twLiczbaZmiennoprzecinkowa:
                                    double dummyDouble=0;
                                    if (!double.TryParse(value, out dummyDouble))
                                    {
                                        badValue = String.Format(Lang("bladWartoscFloat"), numerWiersza+1, mapowanaKolumna.ObiektPliku.AsKolumna.IndeksKolumny + 1, value);
                                        goodRow = false;
                                    }
                                    break;
                                // A money value must parse and have at most two decimal places.
                                // For example, 12.345 % 0.01 leaves 0.005, so it is rejected,
                                // while 12.34 passes.
                                case TypWartosci.twMoneta:
                                    double dummyDouble2 = 0;
                                    if (!double.TryParse(value, out dummyDouble2))
                                    {
                                        badValue = String.Format(Lang("bladWartoscMoney"), numerWiersza+1, mapowanaKolumna.ObiektPliku.AsKolumna.IndeksKolumny + 1, value);
                                        goodRow = false;
                                    }
                                    decimal dummyDec;
                                    if (decimal.TryParse(value, out dummyDec) && dummyDec % 0.01m != 0)
                                    {
                                        badValue = String.Format(Lang("bladWartoscMoneyPrecision"), numerWiersza + 1, mapowanaKolumna.ObiektPliku.AsKolumna.IndeksKolumny + 1, value);
                                        goodRow = false;
                                    }
                                    break;
                                case TypWartosci.twTekst:
                                    break;
                                case TypWartosci.twData:
                                    DateTime dummyDT=DateTime.Now;
                                    if (!DateTime.TryParse(value, out dummyDT))
                                    {
                                        badValue = String.Format(Lang("bladWartoscDate"), numerWiersza+1, mapowanaKolumna.ObiektPliku.AsKolumna.IndeksKolumny + 1, value);
                                        goodRow = false;
                                    }
                                    break;
                            }
                        else
                        {
                            if (mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.Nazwa.Trim().ToLower() == "rok")
                            {
                                badValue = String.Format(Lang("bladWartoscYear"), numerWiersza+1);
                                goodRow = false;
                            }
                            else
                                if (mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.Nazwa.Trim().ToLower() == "mc")
                                {
                                    badValue = String.Format(Lang("bladWartoscMonth"),numerWiersza+1);
                                    goodRow = false;
                                }
                        }
                    }
                    if (goodRow)
                        goodRows.Add(numerWiersza);
                    else
                        badRows.Add(numerWiersza, badValue);
                // Progress and cancel are checked at every hundredth row number. A cancel returns
                // at once, and Importuj then sees pai.Canceled and skips saving.
                if (numerWiersza % 100 == 0)
                {
                    pai.UpdateRowInfo(String.Format(Lang("bladTestowaniePoprawnosciWiersza"), numerWiersza), 0, 0);
                    pai.Refresh();
                    Application.DoEvents();
                    if (pai.Canceled)
                        return rowsTested;
                }
                rowsTested++;
                numerWiersza++;
            }
            return rowsTested;
        }
        /// <summary>
        /// Returns the number of inserts that succeeded. Row numbering starts the same way as in
        /// TestujZawartoscPliku so that goodRows lookups match.
        /// </summary>
        private int ZapiszZawartoscPliku(PostepAsystentaImportu pai,  string fileName, AsystentImportu_DostepSekwencyjnyDoPliku file)
        {
            // opcjonalnie czyszczenie danych przed importem
            // wyczyść dane przed importem na podawanych kolumnach
            int numerWiersza = (projektImportu.ZrodloDanych.SaNaglowkiKolumn?2:1);
            // Clearing runs only when the destination lists columns to clear by, and it needs its
            // own full read of the file.
            if (projektImportu.MiejsceDocelowe.AsTabela.CzyscDaneWgKolumn.Count > 0)
            {
                List<string> cwn = new List<string>();
                file.Rewind();
                if (!(serwerDanych is SerwerDanychMsAccess))
                {
                    // ustawiamy format daty na yyyymmdd dla porownan daty -> poza MS Access
                    string iq = string.Format(@"set dateformat ymd");
                    serwerDanych.ExecuteNonQuery(iq);
                }
                while (file.ReadNextRecord())
                {
                    // Only good rows add delete conditions.
                    if (goodRows.Contains(numerWiersza))
                    {
                        string cw = "";
                        foreach (Mapowanie mapowanaKolumna in projektImportu.MapowaneKolumny)
                        {
                            // Each condition uses only the listed clearing columns.
                            if (!projektImportu.MiejsceDocelowe.AsTabela.CzyscDaneWgKolumn.Contains(mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.Nazwa))
                                continue;
                            string value = PobierzWartosc(projektImportu, mapowanaKolumna, fileName, file);
                            if (value == null) value = "";
                            // Numbers are rewritten with a dot as decimal separator and no spaces,
                            // and money gets two decimals. Text is quoted with apostrophes
                            // doubled, so O'Neil becomes 'O''Neil'. Dates become yyyy-MM-dd for MS
                            // Access and yyyyMMdd for other servers. Empty values become NULL.
                            if (!String.IsNullOrEmpty(value))
                                switch (mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.TypWartosci)
                                {
                                    case TypWartosci.twLiczba:
                                        value = Lib.Conv.ToInt32(value).ToString().Replace(" ", "");
                                        break;
                                    case TypWartosci.twLiczbaZmiennoprzecinkowa:
                                        value = Lib.Conv.ToDouble(value).ToString().Replace(",", ".").Replace(" ", "");
                                        break;
                                    case TypWartosci.twMoneta:
                                        value = Lib.Conv.ToDouble(value).ToString("0.00").Replace(",", ".").Replace(" ", "");
                                        break;
                                    case TypWartosci.twTekst:
                                        value = "'" + value.Replace("'", "''") + "'";
                                        break;
                                    case TypWartosci.twData:
                                        value = "'" + Lib.Conv.ToDateTime(value).ToString(serwerDanych is SerwerDanychMsAccess ? "yyyy-MM-dd" : "yyyyMMdd", CultureInfo.InvariantCulture).Replace("'", "''") + "'";
                                        break;
                                }
                            else
                                value = "NULL";
                            // Joins conditions with AND and uses IS for NULL, for example "[A] = 5
                            // AND [B] IS NULL".
                            cw += (cw==""?"":" AND ")+ "[" + mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.Nazwa + "]" + (value=="NULL"?" IS ":" = ")+value;
                        }
                        // Repeated value combinations are kept once, so each distinct set is
                        // deleted only once.
                        if (!cwn.Contains(cw))
                            cwn.Add(cw);
                    }
                    numerWiersza++;
                }
                
                foreach (string s in cwn)
                {
                    // MS Access uses the bare table name, while other servers qualify it as
                    // database..[table].
                    if (serwerDanych is SerwerDanychMsAccess)
                    {
                        string iq = string.Format(@"delete from [{0}] where {1}", miejsceDoceloweTabela.NazwaTabeli, s);
                        serwerDanych.ExecuteNonQuery(iq);
                    }
                    else
                    {
                        string iq = string.Format(@"delete from {0}..[{1}] where {2}", miejsceDoceloweTabela.NazwaBazyDanych, miejsceDoceloweTabela.NazwaTabeli, s);
                        serwerDanych.ExecuteNonQuery(iq);
                    }
                }
            }
         
            // The insert pass restarts the numbering and rewinds the reader so that rows line up
            // with goodRows again.
            int rowsAdded = 0;
            numerWiersza = (projektImportu.ZrodloDanych.SaNaglowkiKolumn ? 2 : 1);
            file.Rewind();
            while (file.ReadNextRecord())
            {
                if (goodRows.Contains(numerWiersza))
                {
                        string cs = "";
                        string vs = "";
                        foreach (Mapowanie mapowanaKolumna in projektImportu.MapowaneKolumny)
                        {
                            // Values are formatted as in the clearing pass, so empty values are
                            // inserted as NULL.
                            string value = PobierzWartosc(projektImportu, mapowanaKolumna, fileName, file);
                            if (!String.IsNullOrEmpty(value))
                                switch (mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.TypWartosci)
                                {
                                    case TypWartosci.twLiczba:
                                        value = Lib.Conv.ToInt32(value).ToString().Replace(" ", "");
                                        break;
                                    case TypWartosci.twLiczbaZmiennoprzecinkowa:
                                        value = Lib.Conv.ToDouble(value).ToString().Replace(",", ".").Replace(" ", "");
                                        break;
                                    case TypWartosci.twMoneta:
                                        value = Lib.Conv.ToDouble(value).ToString("0.00").Replace(",", ".").Replace(" ", "");
                                        break;
                                    case TypWartosci.twTekst:
                                        value = "'" + value.Replace("'", "''") + "'";
                                        break;
                                    case TypWartosci.twData:
                                        value = "'" + Lib.Conv.ToDateTime(value).ToString(serwerDanych is SerwerDanychMsAccess ? "yyyy-MM-dd" : "yyyyMMdd", CultureInfo.InvariantCulture).Replace("'", "''") + "'";
                                        break;
                                }
                            else
                                value = "NULL";
                            cs += (cs == "" ? "" : ",") + "[" + mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.Nazwa + "]";
                            vs += (vs == "" ? "" : ",") + value;
                        }
                        // This builds, for example, "insert into Db..T([A],[B]) select 5,'x'"; for
                        // MS Access the database prefix is left out.
                        string iq = string.Format(@"insert into {0}{1}({2}) select {3}", 
                            (serwerDanych is SerwerDanychMsAccess ? "":miejsceDoceloweTabela.NazwaBazyDanych + ".."), miejsceDoceloweTabela.NazwaTabeli, cs, vs);
                        // Any result other than Int32.MinValue counts as an added row.
                        if (serwerDanych.ExecuteNonQuery(iq) != Int32.MinValue)
                            rowsAdded++;
                }
                // Progress and cancel are checked at every tenth row number. A cancel returns the
                // count so far, and rows already inserted are not removed here.
                if (numerWiersza % 10 == 0)
                {
                    pai.UpdateRowInfo(Lang("ZapisywanieWierszyZImportowanegoPliku"), rowsAdded, goodRows.Count);
                    pai.Refresh();
                    Application.DoEvents();
                    if (pai.Canceled)
                        return rowsAdded;
                }
                numerWiersza++;
            }
            return rowsAdded;
        }
    }
}
