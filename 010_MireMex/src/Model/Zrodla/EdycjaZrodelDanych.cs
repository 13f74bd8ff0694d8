/*
 * Lets the user edit data sources, servers of the variable world and FK import projects in one
 * tabbed dialog. The two configurator controls are initialised on Load and saved when the close
 * button is clicked. The FK tab list is refilled from
 * MenadzerKonfiguracji.Instance.ListaImportowFK in the same order, so a list index also addresses
 * that configuration list; add, edit and delete change the configuration, save it and refill the
 * list. Import prepares the target tables on the project's server, imports the turnover and
 * transaction catalogs, and registers their sources in ListaZrodel2.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Serwery;
using MireMex.Managers;
using MireMex.Kontrolki;

namespace MireMex.Model.Zrodla
{
    /// <summary>
    /// Okno edycji źródeł danych oraz serwerów świata zmiennych.
    /// </summary>
    public partial class EdycjaZrodelDanych : Form
    {
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="zrodlaFK">Parametr określa czy otwarta ma zostać zakładka schematów FK.</param>
        public EdycjaZrodelDanych(bool zrodlaFK)
        {
            // Language strings are applied only after InitializeComponent, so every control they
            // touch already exists.
            InitializeComponent();
            
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            // The flag only chooses which tab is shown first; the other tabs stay reachable.
            if (zrodlaFK)
                tabControl1.SelectTab(tpZrodlaFK);
            else
                tabControl1.SelectTab(tpZrodlaDanych);

            // The FK list is filled here whichever tab is selected, so it is ready before the user
            // opens that tab.
            InicjujListeZrodelFK();
        }

        /// <summary>
        /// Opens on the data sources tab.
        /// </summary>
        public EdycjaZrodelDanych() :
            this(false)
        {
        }

        /// <summary>
        /// Saves both configurators, not just the one on the visible tab. The dialog result is
        /// Cancel here, the same value the designer gives the button, so callers also see Cancel
        /// after a save.
        /// </summary>
        private void bDodaj_Click(object sender, EventArgs e)
        {
            ((IKonfigurator)szKonfiguratorZrodlaDanych).Zapisz();
            ((IKonfigurator)szKonfiguratorSerwerySwiatowZmiennych1).Zapisz();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Both configurators load their state before the form is first shown, and Zapisz later
        /// writes that state back.
        /// </summary>
        private void EdycjaZrodelDanych_Load(object sender, EventArgs e)
        {
            ((IKonfigurator)szKonfiguratorZrodlaDanych).Init();
            ((IKonfigurator)szKonfiguratorSerwerySwiatowZmiennych1).Init();
        }

        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Returning to the data sources tab reloads its configurator, so changes made
            // elsewhere in the program show up there.
            if (e.TabPage == tpZrodlaDanych)
                ((IKonfigurator)szKonfiguratorZrodlaDanych).Init();
                
            if (e.TabPage == tpZrodlaFK)
                InicjujListeZrodelFK();
        }

        /// <summary>
        /// Kept as a separate step so that the constructor and the tab handler share one entry
        /// point.
        /// </summary>
        private void InicjujListeZrodelFK()
        {
            OdswiezListeProjektow();
        }

        private void bProjektFK_Importuj_Click(object sender, EventArgs e)
        {
            // Null when nothing is selected; the button is also disabled in that case by
            // lbListaProjektowFK_SelectedIndexChanged.
            AsystentImportu.ProjektImportu.ImportFK ifk = lbListaProjektowFK.SelectedItem as AsystentImportu.ProjektImportu.ImportFK;
            
            if (ifk != null && ifk.ProjektImportu != null)
            {
                DataTable dt = PrzygotujTabeleDoceloweImportuFK(ifk.ProjektImportu.SerwerDanych, ifk);
                // An empty table means the target tables are ready. A table with rows carries an
                // error text in its first cell, and null means either no connection or no database
                // name; both cases fall through to the error message below.
                if (dt != null && dt.Rows.Count == 0)
                {
                    AsystentImportu.MenadzerAsystentaImportu asystentImportuManager = new AsystentImportu.MenadzerAsystentaImportu();

                    if (ifk.ProjektImportu.Obroty != null && ifk.ProjektImportu.Obroty.MiejsceDocelowe != null)
                    {
                        // Each catalog is imported only when its target place is set, so a project
                        // may import turnover, transactions or both.
                        asystentImportuManager.ImportujKatalog(ifk.ProjektImportu.SerwerDanych, ifk.ProjektImportu.Obroty, "obroty", false);

                        if (ifk.ZrodloObroty != null)
                        {
                            bool czyIstnieje = false;
                            // A source is added only if no existing source matches it by Porownaj.
                            // The name check below also blocks a different source under a name
                            // that is already used, which would otherwise make Add throw.
                            foreach (IZrodlo z in MenadzerKonfiguracji.Instance.ListaZrodel2.Values)
                            {
                                IZrodlo zz = z as IZrodlo;
                                if (zz.Porownaj(ifk.ZrodloObroty))
                                {
                                    czyIstnieje = true;
                                    break;
                                }
                            }

                            if (!czyIstnieje)
                            {
                                if (!MenadzerKonfiguracji.Instance.ListaZrodel2.ContainsKey(ifk.ZrodloObroty.NazwaZrodla))
                                    MenadzerKonfiguracji.Instance.ListaZrodel2.Add(ifk.ZrodloObroty.NazwaZrodla, ifk.ZrodloObroty);
                            }
                        }
                    }

                    // Same steps as for turnover, using the transaction catalog and source.
                    if (ifk.ProjektImportu.Transakcje != null && ifk.ProjektImportu.Transakcje.MiejsceDocelowe != null)
                    {
                        asystentImportuManager.ImportujKatalog(ifk.ProjektImportu.SerwerDanych, ifk.ProjektImportu.Transakcje, "transakcje", true);

                        if (ifk.ZrodloTransakcje != null)
                        {
                            bool czyIstnieje = false;
                            foreach (IZrodlo z in MenadzerKonfiguracji.Instance.ListaZrodel2.Values)
                            {
                                IZrodlo zz = z as IZrodlo;
                                if (zz.Porownaj(ifk.ZrodloTransakcje))
                                {
                                    czyIstnieje = true;
                                    break;
                                }
                            }

                            if (!czyIstnieje)
                            {
                                if (!MenadzerKonfiguracji.Instance.ListaZrodel2.ContainsKey(ifk.ZrodloTransakcje.NazwaZrodla))
                                    MenadzerKonfiguracji.Instance.ListaZrodel2.Add(ifk.ZrodloTransakcje.NazwaZrodla, ifk.ZrodloTransakcje);
                            }
                        }
                    }
                }
                else
                    Lib.Komunikaty.ShowError(dt != null ? Lib.Conv.ToString(dt.Rows[0][0]) : Lib.MenadzerJezykow.Instance.GetMsg(this, "NieUdaloSieUtworzenieBazyDanych"), null);
            }
            else
                Lib.Komunikaty.ShowWarning(Lib.MenadzerJezykow.Instance.GetMsg(this, "ProszeWskazacProjektDoImportu"));

        }

        private void bProjektFK_Dodaj_Click(object sender, EventArgs e)
        {
            AsystentImportu.EdycjaImportuFK EdycjaProjektuImportu = new AsystentImportu.EdycjaImportuFK();
            // The project is added and saved only when the editor dialog returns OK; cancelling
            // changes nothing.
            if (EdycjaProjektuImportu.ShowDialog() == DialogResult.OK)
            {
                MenadzerKonfiguracji.Instance.ListaImportowFK.Add(EdycjaProjektuImportu.ImportFK);
                MenadzerKonfiguracji.Instance.ZapiszZmiany();
                OdswiezListeProjektow();
            }
        }

        private void bProjektFK_Edytuj_Click(object sender, EventArgs e)
        {
            AsystentImportu.ProjektImportu.ImportFK ifk = lbListaProjektowFK.SelectedItem as AsystentImportu.ProjektImportu.ImportFK;
            if (ifk != null)
            {
                AsystentImportu.EdycjaImportuFK EdycjaProjektuImportu = new AsystentImportu.EdycjaImportuFK(ifk);
                if (EdycjaProjektuImportu.ShowDialog() == DialogResult.OK)
                {
                    // The list box is filled in the same order as ListaImportowFK, so
                    // SelectedIndex points at the entry being replaced.
                    MenadzerKonfiguracji.Instance.ListaImportowFK[lbListaProjektowFK.SelectedIndex] = EdycjaProjektuImportu.ImportFK;
                    MenadzerKonfiguracji.Instance.ZapiszZmiany();
                    OdswiezListeProjektow();
                }
            }
            else
                Lib.Komunikaty.ShowWarning(Lib.MenadzerJezykow.Instance.GetMsg(this, "ProszeWskazacProjektDoEdycji"));
        }

        private void bProjektFK_Usun_Click(object sender, EventArgs e)
        {
            AsystentImportu.ProjektImportu.ImportFK ifk = lbListaProjektowFK.SelectedItem as AsystentImportu.ProjektImportu.ImportFK;
            
            if (ifk != null)
            {
                // The database question is asked only when the project has at least one linked
                // source and an import project.
                if (ifk.ZrodloObroty != null || ifk.ZrodloTransakcje != null)
                    if (ifk.ProjektImportu != null)
                        if (Lib.Komunikaty.ShowQuestionYesNo(Lib.MenadzerJezykow.Instance.GetMsg(this, "CzyUsunacBazePowiazanaZProjektem")) == DialogResult.Yes)
                        {
                            MireMex.Model.Serwery.ISerwerDanych sd = ifk.ProjektImportu.SerwerDanych as MireMex.Model.Serwery.ISerwerDanych;
                            string nazwaBazy = null;

                            // The database name comes from the turnover target when that target is
                            // a table, otherwise from the transaction target. If neither applies,
                            // no database is dropped.
                            if (ifk.ZrodloObroty != null && ifk.ProjektImportu.Obroty != null)
                                if (ifk.ProjektImportu.Obroty.MiejsceDocelowe is MireMex.Model.AsystentImportu.ProjektImportu.MiejsceDoceloweTabela)
                                    nazwaBazy = ifk.ProjektImportu.Obroty.MiejsceDocelowe.AsTabela.NazwaBazyDanych;

                            if (nazwaBazy == null)
                                if (ifk.ZrodloTransakcje != null && ifk.ProjektImportu.Transakcje != null)
                                    if (ifk.ProjektImportu.Transakcje.MiejsceDocelowe is MireMex.Model.AsystentImportu.ProjektImportu.MiejsceDoceloweTabela)
                                        nazwaBazy = ifk.ProjektImportu.Transakcje.MiejsceDocelowe.AsTabela.NazwaBazyDanych;

                            if (nazwaBazy != null)
                                sd.Instance.UsunBazeDanychImportuFK(nazwaBazy);

                        }

                // The project is removed from the configuration even if the user answers No,
                // because that answer only keeps the database.
                MenadzerKonfiguracji.Instance.ListaImportowFK.RemoveAt(lbListaProjektowFK.SelectedIndex);
                MenadzerKonfiguracji.Instance.ZapiszZmiany();
                OdswiezListeProjektow();
            }

        }

        /// <summary>
        /// The server is connected under the name "MireMex" unless it is already connected, and it
        /// is always disconnected in finally, including on the early return and on exceptions.
        /// </summary>
        private DataTable PrzygotujTabeleDoceloweImportuFK(MireMex.Model.Serwery.ISerwerDanych serwerDanych, AsystentImportu.ProjektImportu.ImportFK ifk)
        {
            if (serwerDanych.Polaczony("MireMex") || serwerDanych.Polacz("MireMex"))
            {
                try
                {
                    // Example: if Obroty has no target but Transakcje targets database X,
                    // nazwaBazy is X and the turnover table name is passed as an empty string.
                    string nazwaBazy =

                        ifk.ProjektImportu.Obroty != null && ifk.ProjektImportu.Obroty.MiejsceDocelowe != null ? ifk.ProjektImportu.Obroty.MiejsceDocelowe.AsTabela.NazwaBazyDanych :
                        (ifk.ProjektImportu.Transakcje != null && ifk.ProjektImportu.Transakcje.MiejsceDocelowe != null ? ifk.ProjektImportu.Transakcje.MiejsceDocelowe.AsTabela.NazwaBazyDanych : "");

                    // With no target at all the name stays empty, nothing is prepared and the
                    // method returns null after disconnecting.
                    if (nazwaBazy != "")
                        return serwerDanych.Instance.PrzygotujTabeleDoceloweImportuFK(nazwaBazy,
                            ifk.ProjektImportu.Obroty != null && ifk.ProjektImportu.Obroty.MiejsceDocelowe != null ? ifk.ProjektImportu.Obroty.MiejsceDocelowe.AsTabela.NazwaTabeli : "",
                            ifk.ProjektImportu.Transakcje != null && ifk.ProjektImportu.Transakcje.MiejsceDocelowe != null ? ifk.ProjektImportu.Transakcje.MiejsceDocelowe.AsTabela.NazwaTabeli : ""
                            );
                }
                finally
                {
                    serwerDanych.Rozlacz();
                }
            }

            return null;
        }

        private void OdswiezListeProjektow()
        {
            // The list box is rebuilt from the configuration so that item positions match
            // ListaImportowFK indices, which edit and delete rely on.
            lbListaProjektowFK.Items.Clear();
            foreach (AsystentImportu.ProjektImportu.ImportFK projektImportu in MenadzerKonfiguracji.Instance.ListaImportowFK)
                lbListaProjektowFK.Items.Add(projektImportu);

            // Called directly so the Import button matches the refilled list even if no selection
            // event is raised.
            lbListaProjektowFK_SelectedIndexChanged(lbListaProjektowFK, new EventArgs());
        }

        /// <summary>
        /// Each item gets exactly two icons. The first is active when an import project exists, and
        /// the second only when both sources are set. Example: a project with a turnover source
        /// only shows an active first icon and an inactive second one.
        /// </summary>
        private List<System.Drawing.Bitmap> lbListaProjektowFK_GetItemIcons(int index)
        {
            List<System.Drawing.Bitmap> lista = new List<System.Drawing.Bitmap>();
            // A direct cast, so every list item must be an ImportFK, which OdswiezListeProjektow
            // ensures.
            AsystentImportu.ProjektImportu.ImportFK ifk = (AsystentImportu.ProjektImportu.ImportFK)lbListaProjektowFK.Items[index];

            if (ifk.ProjektImportu != null)
                lista.Add(Properties.Resources.fk_import_danych);
            else
                lista.Add(Properties.Resources.fk_import_danych_nieaktywne);

            if (ifk.ZrodloObroty != null && ifk.ZrodloTransakcje != null)
                lista.Add(Properties.Resources.fk_powiazane_zrodla);
            else
                lista.Add(Properties.Resources.fk_powiazane_zrodla_nieaktywne);

            return lista;
        }

        private void lbListaProjektowFK_SelectedIndexChanged(object sender, EventArgs e)
        {
            AsystentImportu.ProjektImportu.ImportFK ifk = lbListaProjektowFK.SelectedItem as AsystentImportu.ProjektImportu.ImportFK;
            // Import needs a selected item with a project; edit and delete only check for a
            // selection.
            bProjektFK_Importuj.Enabled = ifk != null && ifk.ProjektImportu != null;
        }
    }
}
