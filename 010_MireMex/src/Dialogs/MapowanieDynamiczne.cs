/*
 * Dialog for managing a workbook's dynamic mappings, each tying a data model's pivot-style layout
 * (filters, rows, columns, measures) to a worksheet. It switches between two panels in one form: a
 * list view built by InicjujListeMapowan and an editor built by InicjujEdycjeMapowania, with the
 * kontekst field recording which one is showing. Mappings are read from and written back to
 * DaneSkoroszytu, and every save goes through daneSkoroszytu.Zapisz(workbook). The editor fills
 * the pivot configurator from the model, restores any saved settings, and bZapisz_Click validates
 * the target sheet before storing the mapping and returning to the list. The close button cancels
 * the editor when editing and closes the form when listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MireMex.Model;
using Lib;
using MireMex.Managers;
using MireMex.Model.DaneSkoroszytu;
using MireMex.Kontrolki;

namespace MireMex.Dialogs
{
    public partial class MapowanieDynamiczne : Form
    {
        #region Pola prywatne
        /// <summary>
        /// Which panel is active; bZapisz_Click only acts in Edycja, and bZamknij_Click decides
        /// between cancel and close from it.
        /// </summary>
        private Kontekst kontekst;

        /// <summary>
        /// Workbook handle passed to every connector call and to Zapisz; set by
        /// InicjujListeMapowan, so that method must run before any edit or save.
        /// </summary>
        private Object workbook;
        /// <summary>
        /// Mappings and sources read from the workbook; the list box mirrors its
        /// ListaMapowanDynamicznych each time the list view is rebuilt.
        /// </summary>
        private DaneSkoroszytu daneSkoroszytu;

        /// <summary>
        /// Model being edited; used to fill the configurator and, on save, to supply GetInfo and
        /// GetZrodlo.
        /// </summary>
        private Model.Model model;
        /// <summary>
        /// Mapping under edit, or null when a new one is being created; bZapisz_Click uses this
        /// null test to choose between updating and constructing, and clears it after saving.
        /// </summary>
        private SzczegolyMapowaniaDynamicznego szczegolyEdytowanegoMapowania;
        #endregion Pola prywatne

        #region Konstruktory i pozostałe metody
        /// <summary>
        /// Filters, rows, columns and measures as currently set in the pivot configurator, read
        /// straight from it on each access.
        /// </summary>
        public Dictionary<string, string> Filtry
        {
            get { return tpTabelaPrzestawna.Filtry; }
        }

        public List<string> Wiersze
        {
            get { return tpTabelaPrzestawna.Wiersze; }
        }

        public List<string> Kolumny
        {
            get { return tpTabelaPrzestawna.Kolumny; }
        }

        public List<string> Miary
        {
            get { return tpTabelaPrzestawna.Miary; }
        }

        public MapowanieDynamiczne(Object workbook)
        {
            // Controls must exist before InicjujListeMapowan touches them, so InitializeComponent
            // comes first.
            InitializeComponent();
            InicjujListeMapowan(workbook);
            MenadzerJezykow.Instance.ApplyForForm(this);
            // The workbook name is appended after ApplyForForm runs, so it is added to whatever
            // title that call leaves.
            this.Text += " (" + ModulStartowy.Connector.GetWorkBookName(workbook) + ")";
        }

        /// <summary>
        /// Puts the form into list mode: shows the list panel, hides the editor and save button,
        /// rereads workbook data and rebuilds the list. Called from the constructor, after every
        /// save, on cancel, and when editing cannot start.
        /// </summary>
        public void InicjujListeMapowan(Object workbook)
        {
            kontekst = Kontekst.Lista;
            pnlListaMapowan.Visible = true;
            pnlEdycjaMapowania.Visible = false;
            bZapisz.Visible = false;
            // The same button reads Zamknij here and Anuluj in edit mode, matching the two
            // branches of bZamknij_Click.
            bZamknij.Text = MenadzerJezykow.Instance.GetMsg(this, "Zamknij");

            this.workbook = workbook;
            daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);

            lbListaMapowan.Items.Clear();
            foreach(SzczegolyMapowaniaDynamicznego szczegoly in daneSkoroszytu.ListaMapowanDynamicznych)
                lbListaMapowan.Items.Add(szczegoly);

            bUtworz.Enabled = true;
            bEdytuj.Enabled = false;
            bUsun.Enabled = false;
            // Edit and delete wait for a selection; refresh is enabled by list size alone, though
            // bRefresh_Click does nothing without a selection.
            bRefresh.Enabled = lbListaMapowan.Items.Count > 0;
        }

        private void lbListaMapowan_SelectedIndexChanged(object sender, EventArgs e)
        {
            bEdytuj.Enabled = lbListaMapowan.SelectedIndex != -1;
            bUsun.Enabled = lbListaMapowan.SelectedIndex != -1;
        }

        private void bUtworz_Click(object sender, EventArgs e)
        {
            // The editor opens only if the model picker returns OK; the null second argument marks
            // the mapping as new.
            WyborModeluProsty wyborModelu = new WyborModeluProsty(true, true);
            if (wyborModelu.ShowDialog() == DialogResult.OK)
                InicjujEdycjeMapowania(wyborModelu.Model, null);
        }

        private void bEdytuj_Click(object sender, EventArgs e)
        {
            if (lbListaMapowan.SelectedIndex != -1)
            {
                SzczegolyMapowaniaDynamicznego szczegoly = (SzczegolyMapowaniaDynamicznego)lbListaMapowan.SelectedItem;
                // The model is looked up again by the server and identifier stored in the
                // mapping's ModelInfo.
                Model.Model model = MenadzerModelu.Instance.PobierzModel(szczegoly.ModelInfo.SerwerDanych, szczegoly.ModelInfo.Identyfikator);
                InicjujEdycjeMapowania(model, szczegoly);
            }
        }

        private void bUsun_Click(object sender, EventArgs e)
        {
            if (lbListaMapowan.SelectedIndex != -1)
            {
                SzczegolyMapowaniaDynamicznego szczegoly = (SzczegolyMapowaniaDynamicznego)lbListaMapowan.SelectedItem;

                // The mapping is removed by its sheet name and saved before the user is asked
                // about the sheet, so answering No keeps the worksheet but the mapping is already
                // gone.
                daneSkoroszytu.UsunMapowanieDynamiczne(szczegoly.NazwaArkusza);
                daneSkoroszytu.Zapisz(workbook);

                lbListaMapowan.Items.RemoveAt(lbListaMapowan.SelectedIndex);
                if (Komunikaty.ShowQuestionYesNo(MenadzerJezykow.Instance.GetMsg(this, "CzyUsunacArkusz")) == DialogResult.Yes)
                    ModulStartowy.Connector.RemoveWorksheet(workbook, szczegoly.NazwaArkusza);

                bEdytuj.Enabled = lbListaMapowan.SelectedIndex != -1;
                bUsun.Enabled = lbListaMapowan.SelectedIndex != -1;
            }

            bRefresh.Enabled = lbListaMapowan.Items.Count > 0;
        }

        private void bRefresh_Click(object sender, EventArgs e)
        {
            if (lbListaMapowan.SelectedIndex != -1)
            {
                SzczegolyMapowaniaDynamicznego szczegoly = (SzczegolyMapowaniaDynamicznego)lbListaMapowan.SelectedItem;
                // The mapping is stored and saved again only when Odswiez reports true.
                if (szczegoly.Odswiez(workbook))
                {
                    daneSkoroszytu.DodajMapowanieDynamiczne(szczegoly);
                    daneSkoroszytu.Zapisz(workbook);
                }
            }
        }

        /// <summary>
        /// Puts the form into edit mode for a model; szczegolyMapowania null means a new mapping,
        /// otherwise its saved settings are loaded into the controls after the configurator is
        /// rebuilt.
        /// </summary>
        public void InicjujEdycjeMapowania(Model.Model model, SzczegolyMapowaniaDynamicznego szczegolyMapowania)
        {
            kontekst = Kontekst.Edycja;
            pnlListaMapowan.Visible = false;
            pnlEdycjaMapowania.Visible = true;
            bZapisz.Visible = true;
            bZamknij.Text = MenadzerJezykow.Instance.GetMsg(this, "Anuluj");

            this.model = model;
            this.szczegolyEdytowanegoMapowania = szczegolyMapowania;

            rbIstniejacyArkusz.Checked = true;
            rbNowyArkusz.Checked = false;
            tbNowyArkusz.Text = "";

            // The combo is filled with the names of all current worksheets; save validation and
            // restoring a saved sheet both compare against these entries.
            cbIstniejacyArkusz.Items.Clear();
            List<object> arkusze = ModulStartowy.Connector.GetWorksheets(workbook);
            foreach(object arkusz in arkusze)
                cbIstniejacyArkusz.Items.Add(ModulStartowy.Connector.GetWorkSheetName(arkusz));

            // With no worksheets nothing can be targeted, so an error is shown and the list view
            // restored.
            if (cbIstniejacyArkusz.Items.Count == 0)
            {
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "SkoroszytNieZawieraArkuszy"), null);
                InicjujListeMapowan(workbook);
                return;
            }

            if (szczegolyMapowania == null)
            {
                object activeSheet = ModulStartowy.Connector.GetActiveWorkSheet();
                if (activeSheet != null)
                {
                    string activeSheetName = ModulStartowy.Connector.GetWorkSheetName(activeSheet);
                    // IndexOf gives -1 when the active sheet's name is not in the combo, which
                    // leaves nothing selected.
                    cbIstniejacyArkusz.SelectedIndex = cbIstniejacyArkusz.Items.IndexOf(activeSheetName);
                }
            }

            // Defaults for a new mapping; for an existing one these are overwritten below.
            rbMiaryWKolumnach.Checked = true;
            rbMiaryWWierszach.Checked = false;
            cbWstawElementDoFiltrow.Checked = false;
            cbWyswietlTylkoNiepuste.Checked = false;

            lbDostepneMiary.Items.Clear();
            lbMiaryTylkoDoOdczytu.Items.Clear();

            // Inicjuj(model) comes first, then hierarchy and filter options are switched on before
            // measures and dimensions are added.
            tpTabelaPrzestawna.Inicjuj(model);
            tpTabelaPrzestawna.PilnujHierarchii = true;
            tpTabelaPrzestawna.OkreslWartosciFiltrow = true;

            foreach(Measure measure in model.MiaryFizyczne)
                tpTabelaPrzestawna.DodajMiare(measure.Nazwa);
            foreach(Wymiar wymiar in model.Wymiary)
            {
                szKonfiguratorTabeliPrzestawnej.TypedTreeNode wymiarNode = tpTabelaPrzestawna.DodajWymiar(wymiar.NazwaSQL);
                // A dimension with more than one level gets a hierarchy node named by joining its
                // attribute chain with " - ", e.g. Rok, Kwartal, Miesiac gives "Rok - Kwartal -
                // Miesiac", and the attributes are placed under that node; otherwise they go
                // directly under the dimension.
                if (wymiar.IloscPoziomow > 1)
                {
                    string nazwaHierarchii = "";
                    for (AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                    {
                        nazwaHierarchii += (nazwaHierarchii == "" ? "" : " - ") + atrybut.Nazwa;
                    }
                    szKonfiguratorTabeliPrzestawnej.TypedTreeNode hierarchyNode = tpTabelaPrzestawna.DodajHierarchie(wymiarNode, nazwaHierarchii);
                    for (AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                    {
                        tpTabelaPrzestawna.DodajAtrybut(hierarchyNode, atrybut.NazwaSQL);
                    }
                }
                else
                {
                    for (AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                    {
                        tpTabelaPrzestawna.DodajAtrybut(wymiarNode, atrybut.NazwaSQL);
                    }
                }
            }

            // Unless the model flags it as unused, an extra "Model biznesowy" dimension with one
            // attribute of the same name is added.
            if (!model.ModelBiznesowyNiewykorzystywany)
            {
                szKonfiguratorTabeliPrzestawnej.TypedTreeNode wymiarNode = tpTabelaPrzestawna.DodajWymiar("Model biznesowy");
                tpTabelaPrzestawna.DodajAtrybut(wymiarNode, "Model biznesowy");
            }

            tpTabelaPrzestawna.ExpandTree();

            // Restoring a saved mapping: if its sheet still exists it is selected in
            // existing-sheet mode, otherwise the editor switches to new-sheet mode with the saved
            // name prefilled.
            if (szczegolyEdytowanegoMapowania != null)
            {
                // Reset to -1 first so that the check after the loop tells whether a match was
                // found.
                cbIstniejacyArkusz.SelectedIndex = -1;
                for (int i = 0; i < cbIstniejacyArkusz.Items.Count; i++)
                    if (Conv.ToString(cbIstniejacyArkusz.Items[i]) == szczegolyEdytowanegoMapowania.NazwaArkusza)
                    {
                        cbIstniejacyArkusz.Enabled = true;
                        tbNowyArkusz.Enabled = false;
                        cbIstniejacyArkusz.SelectedIndex = i;
                        rbIstniejacyArkusz.Checked = true;
                        rbNowyArkusz.Checked = false;
                        break;
                    }
                if (cbIstniejacyArkusz.SelectedIndex == -1)
                {
                    cbIstniejacyArkusz.Enabled = false;
                    tbNowyArkusz.Enabled = true;
                    tbNowyArkusz.Text = szczegolyEdytowanegoMapowania.NazwaArkusza;
                    rbIstniejacyArkusz.Checked = false;
                    rbNowyArkusz.Checked = true;
                }

                rbMiaryWKolumnach.Checked = szczegolyEdytowanegoMapowania.PrezentujMiaryWKolumnach;
                rbMiaryWWierszach.Checked = !szczegolyEdytowanegoMapowania.PrezentujMiaryWKolumnach;
                cbWstawElementDoFiltrow.Checked = szczegolyEdytowanegoMapowania.WstawFunkcjeElementWPoleFiltrow;
                cbWyswietlTylkoNiepuste.Checked = szczegolyEdytowanegoMapowania.WyswietlajTylkoNiepusteElementy;

                // Each physical measure goes to exactly one list: read-only if the mapping names
                // it there, otherwise available.
                foreach(Measure measure in model.MiaryFizyczne)
                    if (szczegolyEdytowanegoMapowania.MiaryTylkoDoOdczytu.Contains(measure.Nazwa))
                        lbMiaryTylkoDoOdczytu.Items.Add(measure.Nazwa);
                    else
                        lbDostepneMiary.Items.Add(measure.Nazwa);

                // Called last, after the model's measures and dimensions are in the tree, to apply
                // the saved layout.
                tpTabelaPrzestawna.Inicjuj(szczegolyEdytowanegoMapowania);
            }
            else
            {
                foreach(Measure measure in model.MiaryFizyczne)
                    lbDostepneMiary.Items.Add(measure.Nazwa);
            }
        }

        /// <summary>
        /// Wired only to rbIstniejacyArkusz.CheckedChanged; since both radios share a group,
        /// switching either one fires it and the combo or text box is enabled to match.
        /// </summary>
        private void rbWyborArkusza(object sender, EventArgs e)
        {
            if (rbIstniejacyArkusz.Checked)
            {
                cbIstniejacyArkusz.Enabled = true;
                tbNowyArkusz.Enabled = false;
            }
            else
            {
                cbIstniejacyArkusz.Enabled = false;
                tbNowyArkusz.Enabled = true;
            }
        }

        /// <summary>
        /// Validates the target sheet, stores the mapping and its source, saves the workbook,
        /// refreshes where needed, then returns to the list view.
        /// </summary>
        private void bZapisz_Click(object sender, EventArgs e)
        {
            bool przeliczArkusz = false;
            if (kontekst == Kontekst.Edycja)
            {
                if (rbNowyArkusz.Checked)
                {
                    // A new sheet name must not equal an existing sheet name; the exists check
                    // runs before the blank check, so a whitespace-only name is caught by the
                    // second test.
                    bool istnieje = false;
                    foreach(object item in cbIstniejacyArkusz.Items)
                    {
                        string s = (string)item;
                        if (s == tbNowyArkusz.Text)
                        {
                            istnieje = true;
                            break;
                        }
                    }
                    if (istnieje)
                    {
                        Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "ArkuszOTejNazwieIstnieje"), null);
                        return;
                    }
                    if (tbNowyArkusz.Text.Trim() == "")
                    {
                        Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "ProszePodacNazweArkusza"), null);
                        return;
                    }
                }
                else
                {
                    if (cbIstniejacyArkusz.SelectedIndex < 0)
                    {
                        Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "ProszeWybracArkusz"), null);
                        return;
                    }

                    // One Yes/No question is asked per mapping already on the chosen sheet; any No
                    // cancels the save with nothing changed.
                    foreach(SzczegolyMapowaniaDynamicznego szczegoly in daneSkoroszytu.ListaMapowanDynamicznych)
                        if (szczegoly.NazwaArkusza == cbIstniejacyArkusz.Text)
                            if (Komunikaty.ShowQuestionYesNo(MenadzerJezykow.Instance.GetMsg(this, "ArkuszZawieraMapowaniaDynamiczne")) != DialogResult.Yes)
                                return;
                    // Old output of each mapping on the chosen sheet is removed column by column;
                    // the same address built from PoczatkowaKolumna is deleted Szerokosc times,
                    // e.g. width 3 deletes it three times.
                    foreach(SzczegolyMapowaniaDynamicznego szczegoly in daneSkoroszytu.ListaMapowanDynamicznych)
                        if (szczegoly.NazwaArkusza == cbIstniejacyArkusz.Text)
                        {
                            {
                                object xlWorksheet = ModulStartowy.Connector.GetWorkSheetByName(workbook, szczegoly.NazwaArkusza);
                                if (xlWorksheet != null)
                                    for (int i = 0; i < szczegoly.Szerokosc; i++)
                                        ModulStartowy.Connector.DeleteColumn(xlWorksheet, new ExcelConnector.ExcelAddress(ModulStartowy.Connector.RCNames, szczegoly.NazwaArkusza, szczegoly.PoczatkowaKolumna, szczegoly.PoczatkowaKolumna));
                                // Marks that the sheet's contents were cleared, so a refresh runs
                                // after saving.
                                przeliczArkusz = true;
                            }
                        }
                }

                // Captured now because szczegolyEdytowanegoMapowania is set to null before the
                // refresh decision below.
                bool nowy = szczegolyEdytowanegoMapowania == null;
                // An edited mapping is updated in place: each collection is cleared and refilled
                // from the configurator and the read-only list.
                if (szczegolyEdytowanegoMapowania != null)
                {
                    szczegolyEdytowanegoMapowania.NazwaArkusza = rbIstniejacyArkusz.Checked ? cbIstniejacyArkusz.Text : tbNowyArkusz.Text;
                    szczegolyEdytowanegoMapowania.PrezentujMiaryWKolumnach = rbMiaryWKolumnach.Checked;

                    szczegolyEdytowanegoMapowania.Filtry.Clear();
                    foreach (string k in tpTabelaPrzestawna.FiltryMapowaniaDynamicznego.Keys)
                        szczegolyEdytowanegoMapowania.Filtry.Add(k, tpTabelaPrzestawna.FiltryMapowaniaDynamicznego[k]);

                    szczegolyEdytowanegoMapowania.Wiersze.Clear();
                    szczegolyEdytowanegoMapowania.Wiersze.AddRange(tpTabelaPrzestawna.Wiersze);

                    szczegolyEdytowanegoMapowania.Kolumny.Clear();
                    szczegolyEdytowanegoMapowania.Kolumny.AddRange(tpTabelaPrzestawna.Kolumny);

                    szczegolyEdytowanegoMapowania.Miary.Clear();
                    szczegolyEdytowanegoMapowania.Miary.AddRange(tpTabelaPrzestawna.Miary);

                    szczegolyEdytowanegoMapowania.MiaryTylkoDoOdczytu.Clear();
                    foreach (object item in lbMiaryTylkoDoOdczytu.Items)
                    {
                        string s = (string)item;
                        szczegolyEdytowanegoMapowania.MiaryTylkoDoOdczytu.Add(s);
                    }

                    szczegolyEdytowanegoMapowania.WstawFunkcjeElementWPoleFiltrow = cbWstawElementDoFiltrow.Checked;
                    szczegolyEdytowanegoMapowania.WyswietlajTylkoNiepusteElementy = cbWyswietlTylkoNiepuste.Checked;
                }
                else
                {
                    List<string> miaryTylkoDoOdczytu = new List<string>();
                    foreach(object item in lbMiaryTylkoDoOdczytu.Items)
                    {
                        string s = (string)item;
                        miaryTylkoDoOdczytu.Add(s);
                    }

                    // A new mapping is built from the model info, the chosen sheet name and the
                    // current control values.
                    szczegolyEdytowanegoMapowania = new SzczegolyMapowaniaDynamicznego(model.GetInfo(), rbIstniejacyArkusz.Checked ? cbIstniejacyArkusz.Text : tbNowyArkusz.Text,
                        rbMiaryWKolumnach.Checked, tpTabelaPrzestawna.FiltryMapowaniaDynamicznego, tpTabelaPrzestawna.Wiersze, tpTabelaPrzestawna.Kolumny, tpTabelaPrzestawna.Miary,
                        miaryTylkoDoOdczytu, cbWstawElementDoFiltrow.Checked, cbWyswietlTylkoNiepuste.Checked);
                }

                daneSkoroszytu.DodajMapowanieDynamiczne(szczegolyEdytowanegoMapowania);

                // The model's source is registered once per NazwaUniq, so mappings sharing a
                // source do not add it twice.
                Model.Zrodla.IZrodlo zrodlo = model.GetZrodlo();
                if (!daneSkoroszytu.ListaZrodel.ContainsKey(zrodlo.NazwaUniq))
                    daneSkoroszytu.ListaZrodel.Add(zrodlo.NazwaUniq, zrodlo);

                daneSkoroszytu.Zapisz(workbook);

                lbListaMapowan.Items.Add(szczegolyEdytowanegoMapowania);
                szczegolyEdytowanegoMapowania = null;

                if (nowy)
                {
                    // The new mapping is the last list item; selecting it lets bRefresh_Click
                    // refresh exactly that mapping.
                    lbListaMapowan.SelectedIndex = lbListaMapowan.Items.Count - 1;
                    bRefresh_Click(this, new EventArgs());
                }
                if (przeliczArkusz)
                    bRefresh_Click(this, new EventArgs());

                // Rebuilds the list from daneSkoroszytu and switches back to list mode.
                InicjujListeMapowan(workbook);
            }
        }

        /// <summary>
        /// In edit mode this discards the editor's changes by returning to the list; in list mode
        /// it closes the dialog with Cancel.
        /// </summary>
        private void bZamknij_Click(object sender, EventArgs e)
        {
            if (kontekst == Kontekst.Edycja)
            {
                InicjujListeMapowan(workbook);
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Selected items are copied to a separate list before removal, because removing from Items
        /// while enumerating SelectedItems would change the collection being enumerated;
        /// bUsunMiare_Click does the same in the other direction.
        /// </summary>
        private void bDodajMiare_Click(object sender, EventArgs e)
        {
            foreach(object item in lbDostepneMiary.SelectedItems)
                lbMiaryTylkoDoOdczytu.Items.Add(item);
            List<object> itemy = new List<object>();
            foreach(object item in lbDostepneMiary.SelectedItems)
                itemy.Add(item);
            foreach(object item in itemy)
                lbDostepneMiary.Items.Remove(item);
        }

        private void bUsunMiare_Click(object sender, EventArgs e)
        {
            foreach(object item in lbMiaryTylkoDoOdczytu.SelectedItems)
                lbDostepneMiary.Items.Add(item);
            List<object> itemy = new List<object>();
            foreach(object item in lbMiaryTylkoDoOdczytu.SelectedItems)
                itemy.Add(item);
            foreach(object item in itemy)
                lbMiaryTylkoDoOdczytu.Items.Remove(item);
        }
        #endregion Konstruktory i pozostałe metody

        #region Typy prywatne
        /// <summary>
        /// Lista is the mapping list view, Edycja the mapping editor.
        /// </summary>
        private enum Kontekst
        {
            Lista,
            Edycja
        }
        #endregion Typy prywatne
    }
}
