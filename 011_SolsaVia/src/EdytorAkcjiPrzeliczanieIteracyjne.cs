/*
 * Edits one iterative recalculation action in a four-step wizard: pick a mapping from the
 * workbook, pick one mapped cell, pick values of that cell's dimension attribute, then choose
 * whether to save the whole workbook or selected sheets. Each step's data is loaded when the user
 * moves forward, and the lists are filled in parallel with private collections, so a list index is
 * also an index into `_mapowania`, `_zmapowaneKomorki` or `_obiektyAtrybutowWymiarow`. When the
 * lists are refilled, the saved action's earlier choices are checked again with the ItemCheck
 * handler detached, so restoring does not advance the wizard. After the dialog returns OK, the
 * `Akcja` property copies the checked items back into the action.
 */
using AkcjeKonsolidacji;
using AkcjeKonsolidacji.Akcje;
using Formularze.Akcje;
using Lib;
using Lib.Serializer;
using static SolsaVia.MenadzerSkoroszytu;
using Serwery;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace SolsaVia
{
    public partial class EdytorAkcjiPrzeliczanieIteracyjne : Form, IEdytorAkcji
    {
        /// <summary>
        /// The action being edited; the `Akcja` getter writes the user's choices back into this
        /// instance and returns it.
        /// </summary>
        private readonly AkcjaPrzeliczanieIteracyjne _akcja = new AkcjaPrzeliczanieIteracyjne();
        /// <summary>
        /// Current wizard step; `UstalKontekst` sets it, and `btDalej_Click`, `btWstecz_Click` and
        /// `UstalAktywnoscKontrolek` switch on it.
        /// </summary>
        private Context _kontekst;
        /// <summary>
        /// Mapping nodes in the same order as the items of `clbMapowanie`, so a checked index of
        /// that list selects the node here.
        /// </summary>
        private List<XmlNode> _mapowania;
        /// <summary>
        /// Mapped-cell nodes of the chosen mapping, in the same order as the items of
        /// `clbZmapowanaKomorka`.
        /// </summary>
        private List<XmlNode> _zmapowaneKomorki;
        /// <summary>
        /// Keyed by the item's position in `clbObiektyAtrybutuWymiaru`; each inner dictionary maps
        /// a hierarchy level (0 is the selected attribute table, 1 its parent, and so on) to that
        /// level's `wartosc`.
        /// </summary>
        private Dictionary<int, Dictionary<int, string>> _obiektyAtrybutowWymiarow;

        /// <summary>
        /// Leaves the action new and empty; `_mapowania` stays null until a file is chosen.
        /// </summary>
        public EdytorAkcjiPrzeliczanieIteracyjne() => this.InitializeComponent();

        /// <summary>
        /// Restores an existing action: loads its file's mappings, opens the first step and
        /// re-checks the saved mapping.
        /// </summary>
        public EdytorAkcjiPrzeliczanieIteracyjne(AkcjaPrzeliczanieIteracyjne akcja)
          : this()
        {
            // A null action is rejected before the default action is replaced.
            if (akcja == null)
                throw new ArgumentNullException(nameof (akcja));
            this._akcja = akcja;
            this.tbAdres.Text = this._akcja.Lokalizacja;
            // Fills `_mapowania` first, because the loop below compares against it.
            this.OdswiezListeMapowan();
            this.UstalKontekst(EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborMapowania);
            // `SetItemChecked` raises ItemCheck, and that handler would jump straight to the cell
            // step; detaching it keeps the dialog on the mapping step.
            this.clbMapowanie.ItemCheck -= new ItemCheckEventHandler(this.clbMapowanie_ItemCheck);
            for (int index = 0; index < this.clbMapowanie.Items.Count; ++index)
            {
                // Item index and `_mapowania` index match because both are added in the same loop
                // in `OdswiezListeMapowan`.
                if (this._akcja.UnikalnyKluczMapowania == this._mapowania[index].SelectInnerText("key"))
                    this.clbMapowanie.SetItemChecked(index, true);
            }
            this.clbMapowanie.ItemCheck += new ItemCheckEventHandler(this.clbMapowanie_ItemCheck);
            // Runs again after the re-check, because the call inside `UstalKontekst` ran while
            // nothing was checked yet; now Dalej is enabled when exactly one mapping matched.
            this.UstalAktywnoscKontrolek(false);
        }

        /// <summary>
        /// Switches the wizard step: only the matching panel is visible, the last step renames
        /// Dalej to "Zakończ", and the buttons are re-evaluated.
        /// </summary>
        private void UstalKontekst(EdytorAkcjiPrzeliczanieIteracyjne.Context kontekst)
        {
            this._kontekst = kontekst;
            this.pnlMapowanie.Visible = this._kontekst == EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborMapowania;
            this.pnlZmapowaneKomorki.Visible = this._kontekst == EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborZmapowanejKomorki;
            this.pnlObiektyAtrybutuWymiaru.Visible = this._kontekst == EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborObiektowAtrybutuWymiaru;
            this.pnlRodzajZapisywaniaDanych.Visible = this._kontekst == EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborRodzajuZapisywaniaDanych;
            this.btDalej.Text = this._kontekst != EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborRodzajuZapisywaniaDanych ? "&Dalej >>" : "Zakończ";
            this.UstalAktywnoscKontrolek(false);
        }

        /// <summary>
        /// Enables the navigation buttons for the current step; passing true forces Dalej on, while
        /// false derives it from the current selection.
        /// </summary>
        private void UstalAktywnoscKontrolek(bool btDalejEnabled)
        {
            switch (this._kontekst)
            {
                // The first step has no way back; moving on needs exactly one checked mapping.
                case EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborMapowania:
                    this.btWstecz.Enabled = false;
                    this.btDalej.Enabled = btDalejEnabled || this.clbMapowanie.CheckedItems.Count == 1;
                    break;
                case EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborZmapowanejKomorki:
                    this.btWstecz.Enabled = true;
                    this.btDalej.Enabled = btDalejEnabled || this.clbZmapowanaKomorka.CheckedItems.Count == 1;
                    break;
                // At least one value must be checked.
                case EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborObiektowAtrybutuWymiaru:
                    this.btWstecz.Enabled = true;
                    this.btDalej.Enabled = btDalejEnabled || this.clbObiektyAtrybutuWymiaru.CheckedItems.Count > 0;
                    break;
                case EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborRodzajuZapisywaniaDanych:
                    this.btWstecz.Enabled = true;
                    // Saving the whole workbook needs no sheet, while saving selected sheets needs
                    // at least one; the sheet list is editable only in that mode.
                    this.btDalej.Enabled = btDalejEnabled || this.rbZapiszSkoroszyt.Checked || this.clbArkuszeDoZapisu.CheckedItems.Count > 0;
                    this.clbArkuszeDoZapisu.Enabled = this.rbZapiszWybraneArkusze.Checked;
                    break;
            }
        }

        /// <summary>
        /// Reads the workbook data at `tbAdres` and lists every mapping that has a
        /// `nazwaSwiataZmiennych` node, showing that name.
        /// </summary>
        private void OdswiezListeMapowan()
        {
            try
            {
                // The form is disabled while loading; `finally` re-enables it, including after the
                // early returns below.
                this.Enabled = false;
                // An empty path returns before the lists are cleared, so any previous mappings
                // stay as they were.
                if (string.IsNullOrEmpty(this.tbAdres.Text))
                    return;
                XmlDocument xmlDocument = Menadzer.OdczytajDaneSkoroszytu(this.tbAdres.Text);
                this._mapowania = new List<XmlNode>();
                this.clbMapowanie.Items.Clear();
                XmlNodeList xmlNodeList = xmlDocument.SelectNodes("/daneSkoroszytu/listaMapowan/elem");
                if (xmlNodeList == null)
                    return;
                foreach (XmlNode mapowanie in xmlNodeList)
                {
                    XmlNode nazwaSwiataZmiennych = mapowanie.SelectSingleNode("value/nazwaSwiataZmiennych");
                    // Mappings without that node are left out of both collections, which keeps
                    // list and `_mapowania` indices aligned.
                    if (nazwaSwiataZmiennych != null)
                    {
                        this._mapowania.Add(mapowanie);
                        this.clbMapowanie.Items.Add(nazwaSwiataZmiennych.InnerText, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are written to the log and not rethrown, so the list may be left
                // partly filled.
                PlikLogu.ZapiszWyjatek("Błąd przy odświeżaniu listy modeli", ex);
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Lists the cells mapped in the given mapping and re-checks the ones whose SQL attribute
        /// name matches the saved action.
        /// </summary>
        private void OdswiezListeZmapowanychKomorek(int indeksZaznaczonegoMapowania)
        {
            try
            {
                this.Enabled = false;
                this._zmapowaneKomorki = new List<XmlNode>();
                this.clbZmapowanaKomorka.Items.Clear();
                XmlNodeList xmlNodeList = this._mapowania[indeksZaznaczonegoMapowania].SelectNodes("value/listaAtrybutowWymiarow/elem");
                if (xmlNodeList != null)
                {
                    foreach (XmlNode xmlNode in xmlNodeList)
                    {
                        // The item text is the cell key followed by two tabs and the SQL attribute
                        // name, for example a key "B2" with attribute "Region" gives
                        // "B2\t\tAtrybutuWymiaru: Region".
                        string name = xmlNode.SelectInnerText("key") + "\t\tAtrybutuWymiaru: " + xmlNode.SelectInnerText("value/nazwaSQLAtrybutuWymiaru");
                        this._zmapowaneKomorki.Add(xmlNode);
                        this.clbZmapowanaKomorka.Items.Add(name, false);
                    }
                }
                // A new action has no saved attribute, so there is nothing to restore.
                if (this._akcja.NazwaSQLAtrybutuWymiaru == null)
                    return;
                // Detached so restoring the check does not trigger the jump to the next step in
                // `clbZmapowanaKomorka_ItemCheck`.
                this.clbZmapowanaKomorka.ItemCheck -= new ItemCheckEventHandler(this.clbZmapowanaKomorka_ItemCheck);
                for (int index = 0; index < this.clbZmapowanaKomorka.Items.Count; ++index)
                {
                    // Every cell with an equal attribute name is checked, so several may end up
                    // checked if the mapping repeats a name.
                    if (this._akcja.NazwaSQLAtrybutuWymiaru == this._zmapowaneKomorki[index].SelectInnerText("value/nazwaSQLAtrybutuWymiaru"))
                        this.clbZmapowanaKomorka.SetItemChecked(index, true);
                }
                this.clbZmapowanaKomorka.ItemCheck += new ItemCheckEventHandler(this.clbZmapowanaKomorka_ItemCheck);
            }
            catch (Exception ex)
            {
                PlikLogu.ZapiszWyjatek("Błąd przy odświeżaniu listy komorek", ex);
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Doubles each closing bracket so a name can sit inside `[...]` in a query; for example
        /// "a]b" becomes "a]]b".
        /// </summary>
        private static string NazwaSql(string nazwa) => nazwa.Replace("]", "]]");

        /// <summary>
        /// Connects to the mapping's data server, walks the attribute table up its parent tables
        /// and lists every row of the joined hierarchy, then re-checks rows equal to the saved
        /// values.
        /// </summary>
        private void OdswiezListeObiektowAtrybutuWymiaru(int indeksZaznaczonegoMapowania, int indeksZaznaczonejKomorki)
        {
            try
            {
                this.Enabled = false;
                this.clbObiektyAtrybutuWymiaru.Items.Clear();
                XmlNode zmapowanaKomorka = this._zmapowaneKomorki[indeksZaznaczonejKomorki];
                XmlNode nazwaSQLAtrybutuWymiaru = zmapowanaKomorka.SelectSingleNode("value/nazwaSQLAtrybutuWymiaru");
                XmlNode mapowanie = this._mapowania[indeksZaznaczonegoMapowania];
                XmlNode nazwaSwiataZmiennych = mapowanie.SelectSingleNode("value/nazwaSwiataZmiennych");
                XmlNode serwerDanychXml = mapowanie.SelectSingleNode("value/serwerDanych");
                // If any of the needed nodes is missing, no query runs and the list stays empty,
                // but the restore step below still runs.
                if (serwerDanychXml != null && nazwaSwiataZmiennych != null && nazwaSQLAtrybutuWymiaru != null && serwerDanychXml.Attributes != null)
                {
                    XmlAttribute typSerwera = serwerDanychXml.Attributes["typSerwera"];
                    if (typSerwera != null)
                    {
                        ISerwerDanych serwerDanych = null;
                        string key = typSerwera.Value;
                        if (key != null)
                        {
                            // Only these two server type names are understood; any other value
                            // leaves `serwerDanych` null and no values are loaded.
                            switch (key)
                            {
                                case "MireMex.Model.Serwery.SerwerDanychMsAccess":
                                    serwerDanych = SerwerDanychMsAccess.Deserialize(serwerDanychXml);
                                    break;
                                case "MireMex.Model.Serwery.SerwerDanychMsSQL":
                                    serwerDanych = SerwerDanychMsSQL.Deserialize(serwerDanychXml);
                                    break;
                            }
                        }
                        if (serwerDanych != null)
                        {
                            // The data source name is the mapping's `nazwaSwiataZmiennych` with
                            // the prefix "_sz_".
                            string zrodloDanych = "_sz_" + nazwaSwiataZmiennych.InnerText;
                            if (serwerDanych.Polacz(zrodloDanych))
                            {
                                try
                                {
                                    List<string> tabele = new List<string>()
                  {
                    nazwaSQLAtrybutuWymiaru.InnerText
                  };
                                    DataTable dataTable = serwerDanych.ExecuteQueryTable("select top 1 * from [" + NazwaSql(nazwaSQLAtrybutuWymiaru.InnerText) + "]");
                                    // Column 1 starting with "_" marks a reference to a parent
                                    // table. The loop follows that chain upward until column 1 has
                                    // no "_" prefix or the query returns no table. tabele ends
                                    // up ordered from the selected attribute table (level 0) to
                                    // the most distant parent.
                                    while (dataTable != null && dataTable.Columns[1].ColumnName.StartsWith("_"))
                                    {
                                        // Drops the leading "_" and the last three characters of
                                        // the column name; for example "_Region_id" (length 10)
                                        // gives Substring(1, 6) = "Region".
                                        string tabelaNadrzedna = dataTable.Columns[1].ColumnName.Substring(1, dataTable.Columns[1].ColumnName.Length - 1 - 3);
                                        tabele.Add(tabelaNadrzedna);
                                        dataTable = serwerDanych.ExecuteQueryTable("select top 1 * from [" + NazwaSql(tabelaNadrzedna) + "]");
                                    }
                                    int poziom = 0;
                                    string zapytanie = "";
                                    string opis = "";
                                    string kolumny = "";
                                    // Builds one aliased column per level, a description joining
                                    // the levels from top to bottom, and an inner-join chain. With
                                    // tables A (child) and B (parent) the result is "select
                                    // t0.id,t0.wartosc as w0,t1.wartosc as w1, t1.wartosc + ' - '
                                    // + t0.wartosc as opis from [A] t0 inner join [B] t1 on t1.id
                                    // = t0.[_B_id]".
                                    foreach (string tabela in tabele)
                                    {
                                        string[] czesci = new string[6]
                    {
                      kolumny,
                      kolumny == "" ? "" : ",",
                      "t",
                      null,
                      null,
                      null
                    };
                                        czesci[3] = poziom.ToString();
                                        czesci[4] = ".wartosc as w";
                                        czesci[5] = poziom.ToString();
                                        kolumny = string.Concat(czesci);
                                        opis = "t" + poziom + ".wartosc" + (opis == "" ? "" : " + ' - ' + ") + opis;
                                        // The first table opens the FROM clause; each later one is
                                        // joined on its id against the previous level's
                                        // `_<table>_id` column.
                                        zapytanie = (zapytanie == "" ? zapytanie : zapytanie + " inner join ") + "[" + NazwaSql(tabela) + "] t" + poziom + (zapytanie == "" ? "" : " on t" + poziom + ".id = t" + (poziom - 1) + ".[_" + NazwaSql(tabela) + "_id]");
                                        ++poziom;
                                    }
                                    zapytanie = "select t0.id," + kolumny + ", " + opis + " as opis from " + zapytanie;
                                    DataTable wartosci = serwerDanych.ExecuteQueryTable(zapytanie);
                                    // Each row adds one list item and one dictionary entry in the
                                    // same order, so the list position equals the dictionary key.
                                    if (wartosci != null)
                                    {
                                        this._obiektyAtrybutowWymiarow = new Dictionary<int, Dictionary<int, string>>();
                                        int count = 0;
                                        foreach (DataRow row in wartosci.Rows)
                                        {
                                            this.clbObiektyAtrybutuWymiaru.Items.Add(row["id"] + " - " + row["opis"]);
                                            int index = 0;
                                            Dictionary<int, string> dictionary = new Dictionary<int, string>();
                                            // Reads w0, w1, … until a column is missing, so the
                                            // dictionary has one entry per hierarchy level.
                                            while (wartosci.Columns.Contains("w" + index))
                                            {
                                                dictionary.Add(index, Conv.ToString(row["w" + index]));
                                                ++index;
                                            }
                                            this._obiektyAtrybutowWymiarow.Add(count, dictionary);
                                            ++count;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                finally
                                {
                                    // Disconnects whether or not the queries succeeded.
                                    serwerDanych.Rozlacz();
                                }
                            }
                        }
                    }
                }
                // Restoring applies only when the action already holds values.
                if (this._akcja.ListaWartosci.Count <= 0)
                    return;
                this.clbObiektyAtrybutuWymiaru.ItemCheck -= new ItemCheckEventHandler(this.clbObiektyAtrybutuWymiaru_ItemCheck);
                for (int pozycja = 0; pozycja < this.clbObiektyAtrybutuWymiaru.Items.Count; ++pozycja)
                {
                    // The row's values per level are compared with each saved dictionary.
                    Dictionary<int, string> obiekt = this._obiektyAtrybutowWymiarow[pozycja];
                    bool zaznacz = false;
                    foreach (Dictionary<int, string> zapisany in this._akcja.ListaWartosci)
                    {
                        // A match needs the same number of levels and an equal value for every
                        // level key; for example {0:"Kraków",1:"Polska"} matches only a saved
                        // entry with exactly those two pairs.
                        bool zgodne = obiekt.Count == zapisany.Count;
                        if (zgodne)
                        {
                            foreach (int key in obiekt.Keys)
                            {
                                if (!zapisany.ContainsKey(key) || obiekt[key] != zapisany[key])
                                {
                                    zgodne = false;
                                    break;
                                }
                            }
                        }
                        if (zgodne)
                        {
                            zaznacz = true;
                            break;
                        }
                    }
                    if (zaznacz)
                        this.clbObiektyAtrybutuWymiaru.SetItemChecked(pozycja, true);
                }
                this.clbObiektyAtrybutuWymiaru.ItemCheck += new ItemCheckEventHandler(this.clbObiektyAtrybutuWymiaru_ItemCheck);
            }
            catch (Exception ex)
            {
                PlikLogu.ZapiszWyjatek("Błąd przy odczytywniu wartosci komorek", ex);
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Lists the workbook's sheets, re-checks the saved ones, and sets the save mode from the
        /// action's `Typ`.
        /// </summary>
        private void OdswiezListeArkuszy()
        {
            try
            {
                this.Enabled = false;
                if (!string.IsNullOrEmpty(this.tbAdres.Text))
                {
                    List<string> arkusze = Menadzer.OdczytajNazwyArkuszy(this.tbAdres.Text);
                    this.clbArkuszeDoZapisu.Items.Clear();
                    foreach (string name in arkusze)
                        this.clbArkuszeDoZapisu.Items.Add(name, false);
                    if (this._akcja.ListaZapisywanychArkuszy.Count > 0)
                    {
                        // Detached while restoring so each `SetItemChecked` does not recalculate
                        // the Dalej button through the handler.
                        this.clbArkuszeDoZapisu.ItemCheck -= new ItemCheckEventHandler(this.clbArkuszeDoZapisu_ItemCheck);
                        for (int index = 0; index < this.clbArkuszeDoZapisu.Items.Count; ++index)
                        {
                            if (this._akcja.ListaZapisywanychArkuszy.Contains(this.clbArkuszeDoZapisu.Items[index].ToString()))
                                this.clbArkuszeDoZapisu.SetItemChecked(index, true);
                        }
                        this.clbArkuszeDoZapisu.ItemCheck += new ItemCheckEventHandler(this.clbArkuszeDoZapisu_ItemCheck);
                    }
                    // Setting these raises CheckedChanged, which refreshes the button and
                    // sheet-list state for the current step.
                    this.rbZapiszSkoroszyt.Checked = this._akcja.Typ == AkcjaPrzeliczanieIteracyjne.TypZapisywaniaDanych.Skoroszyt;
                    this.rbZapiszWybraneArkusze.Checked = this._akcja.Typ == AkcjaPrzeliczanieIteracyjne.TypZapisywaniaDanych.Arkusze;
                }
            }
            catch (Exception ex)
            {
                PlikLogu.ZapiszWyjatek("Błąd przy odświeżaniu listy arkuszy skoroszytu", ex);
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Choosing a new file reloads the mappings and restarts the wizard at the first step.
        /// </summary>
        private void btWskazPlik_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = "Excel|*.xls;*.xlsx| Wszystko|*.*",
                FilterIndex = 0,
                RestoreDirectory = true
            };
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            this.tbAdres.Text = openFileDialog.FileName;
            this.OdswiezListeMapowan();
            this.UstalKontekst(EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborMapowania);
        }

        /// <summary>
        /// The button's DialogResult is Cancel in the designer, so closing here returns Cancel from
        /// `Pokaz`.
        /// </summary>
        private void btAnuluj_Click(object sender, EventArgs e) => this.Close();

        /// <summary>
        /// Loads the data for the next step from the current selections, then shows that step; the
        /// last step closes with OK.
        /// </summary>
        private void btDalej_Click(object sender, EventArgs e)
        {
            switch (this._kontekst)
            {
                case EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborMapowania:
                    // Dalej is enabled here only when one mapping is checked, so index 0 is that
                    // mapping.
                    this.OdswiezListeZmapowanychKomorek(this.clbMapowanie.CheckedIndices[0]);
                    this.UstalKontekst(EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborZmapowanejKomorki);
                    break;
                case EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborZmapowanejKomorki:
                    // The mapping checked on the first step is still checked, so its index is read
                    // again here.
                    this.OdswiezListeObiektowAtrybutuWymiaru(this.clbMapowanie.CheckedIndices[0], this.clbZmapowanaKomorka.CheckedIndices[0]);
                    this.UstalKontekst(EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborObiektowAtrybutuWymiaru);
                    break;
                case EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborObiektowAtrybutuWymiaru:
                    this.OdswiezListeArkuszy();
                    this.UstalKontekst(EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborRodzajuZapisywaniaDanych);
                    break;
                case EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborRodzajuZapisywaniaDanych:
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Going back only changes the visible panel; lists and checks stay as they are and are
        /// reloaded on the next Dalej.
        /// </summary>
        private void btWstecz_Click(object sender, EventArgs e)
        {
            switch (this._kontekst)
            {
                case EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborZmapowanejKomorki:
                    this.UstalKontekst(EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborMapowania);
                    break;
                case EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborObiektowAtrybutuWymiaru:
                    this.UstalKontekst(EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborZmapowanejKomorki);
                    break;
                case EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborRodzajuZapisywaniaDanych:
                    this.UstalKontekst(EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborObiektowAtrybutuWymiaru);
                    break;
            }
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so the current count is adjusted by the
        /// new state to get the count after the click.
        /// </summary>
        private void clbMapowanie_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            int count = this.clbMapowanie.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1);
            // Checking the first mapping (0 to 1) moves straight to the cell step; `e.Index` is
            // used because `CheckedIndices` does not contain the new item yet.
            if (this.clbMapowanie.CheckedItems.Count == 0 && count == 1)
            {
                this.OdswiezListeZmapowanychKomorek(e.Index);
                this.UstalKontekst(EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborZmapowanejKomorki);
            }
            else
                this.btDalej.Enabled = count == 1;
        }

        /// <summary>
        /// Same rule as the mapping list: the first checked cell moves straight to the value step.
        /// </summary>
        private void clbZmapowanaKomorka_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            int count = this.clbZmapowanaKomorka.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1);
            if (this.clbZmapowanaKomorka.CheckedItems.Count == 0 && count == 1)
            {
                // The mapping index comes from the first list, which keeps its check across steps.
                this.OdswiezListeObiektowAtrybutuWymiaru(this.clbMapowanie.CheckedIndices[0], e.Index);
                this.UstalKontekst(EdytorAkcjiPrzeliczanieIteracyjne.Context.WyborObiektowAtrybutuWymiaru);
            }
            else
                this.btDalej.Enabled = count == 1;
        }

        /// <summary>
        /// Dalej is allowed when at least one value will remain checked after this change.
        /// </summary>
        private void clbObiektyAtrybutuWymiaru_ItemCheck(object sender, ItemCheckEventArgs e) => this.btDalej.Enabled = (this.clbObiektyAtrybutuWymiaru.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1)) > 0;

        /// <summary>
        /// Allowed when at least one sheet will remain checked; the "whole workbook" mode is
        /// handled in `UstalAktywnoscKontrolek`.
        /// </summary>
        private void clbArkuszeDoZapisu_ItemCheck(object sender, ItemCheckEventArgs e) => this.btDalej.Enabled = (this.clbArkuszeDoZapisu.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1)) > 0;

        /// <summary>
        /// Each `SetItemChecked` raises ItemCheck, so Dalej is updated as items are checked.
        /// </summary>
        private void btZaznaczWszystkieObiekty_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < this.clbObiektyAtrybutuWymiaru.Items.Count; ++index)
                this.clbObiektyAtrybutuWymiaru.SetItemChecked(index, true);
        }

        private void btOdznaczWszystkieObiekty_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < this.clbObiektyAtrybutuWymiaru.Items.Count; ++index)
                this.clbObiektyAtrybutuWymiaru.SetItemChecked(index, false);
        }

        /// <summary>
        /// Switching the radio buttons re-evaluates Dalej and enables or disables the sheet list.
        /// </summary>
        private void rbZapiszSkoroszyt_CheckedChanged(object sender, EventArgs e) => this.UstalAktywnoscKontrolek(false);

        private void rbZapiszWybraneArkusze_CheckedChanged(object sender, EventArgs e) => this.UstalAktywnoscKontrolek(false);

        /// <summary>
        /// Copies the dialog's selections into the action and returns it; it reads
        /// `CheckedIndices[0]` of the mapping and cell lists, so it needs one of each checked.
        /// </summary>
        public Akcja Akcja
        {
            get
            {
                this._akcja.Lokalizacja = this.tbAdres.Text;
                XmlNode mapowanie = this._mapowania[this.clbMapowanie.CheckedIndices[0]];
                this._akcja.UnikalnyKluczMapowania = mapowanie.SelectInnerText("key");
                // The mapping's owner document is cast to the library's `XmlSerializer`, which the
                // server deserialization needs.
                XmlSerializer owner = (XmlSerializer)mapowanie.OwnerDocument;
                this._akcja.LokalizacjaModelu = new LokalizacjaModelu(LokalizacjaModelu.DeserializeSerwerDanych(owner, mapowanie.SelectSingleNode("value/serwerDanych")), Conv.ToInt32(mapowanie.SelectInnerText("value/identyfikatorSwiataZmiennych")), mapowanie.SelectInnerText("value/nazwaSwiataZmiennych"));
                XmlNode zmapowanaKomorka = this._zmapowaneKomorki[this.clbZmapowanaKomorka.CheckedIndices[0]];
                this._akcja.NazwaSQLAtrybutuWymiaru = zmapowanaKomorka.SelectInnerText("value/nazwaSQLAtrybutuWymiaru");
                this._akcja.Typ = this.rbZapiszSkoroszyt.Checked ? AkcjaPrzeliczanieIteracyjne.TypZapisywaniaDanych.Skoroszyt : AkcjaPrzeliczanieIteracyjne.TypZapisywaniaDanych.Arkusze;
                // Replaces rather than appends, so the saved values are exactly the rows checked
                // now.
                this._akcja.ListaWartosci = new List<Dictionary<int, string>>();
                // Works because `_obiektyAtrybutowWymiarow` keys equal list positions.
                foreach (int index in this.clbObiektyAtrybutuWymiaru.CheckedIndices)
                    this._akcja.ListaWartosci.Add(this._obiektyAtrybutowWymiarow[index]);
                this._akcja.ListaZapisywanychArkuszy = new List<string>();
                // The sheet list stays empty when the whole workbook is saved.
                if (this.rbZapiszWybraneArkusze.Checked)
                {
                    foreach (string checkedItem in this.clbArkuszeDoZapisu.CheckedItems)
                        this._akcja.ListaZapisywanychArkuszy.Add(checkedItem);
                }
                return this._akcja;
            }
        }

        /// <summary>
        /// Shows the editor modally; OK comes only from the last step's "Zakończ".
        /// </summary>
        public DialogResult Pokaz() => this.ShowDialog();

        /// <summary>
        /// Wizard steps, in the order Dalej goes through them.
        /// </summary>
        private enum Context
        {
            WyborMapowania,
            WyborZmapowanejKomorki,
            WyborObiektowAtrybutuWymiaru,
            WyborRodzajuZapisywaniaDanych,
        }
    }
}
