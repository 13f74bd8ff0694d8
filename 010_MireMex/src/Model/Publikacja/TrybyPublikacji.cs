/*
 * Lets the user edit the stored publication modes on working copies and write them back to the
 * configuration only on OK or Apply. On load, each mode from MenadzerKonfiguracji is cloned into a
 * dictionary, and its display name goes into the combo box. Switching the selection first saves
 * the controls into the previously shown copy and then fills them from the newly chosen one. OK
 * and Apply push every copy into the configuration objects and save, while Cancel leaves the
 * configuration untouched.
 */
using Lib.LogObjects;
using MireMex.Managers;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MireMex.Model.Publikacja
{
    public partial class TrybyPublikacji : Form
    {
        #region Private Fields

        /// <summary>
        /// Working copies keyed the same way as the configuration list, so edits stay here until
        /// confirmed.
        /// </summary>
        private Dictionary<string, TrybPublikacji> tryby = new Dictionary<string, TrybPublikacji>();
        /// <summary>
        /// The copy whose values are currently shown in the controls; it stays null until the first
        /// selection.
        /// </summary>
        private TrybPublikacji ostatniElement;
        /// <summary>
        /// Display name of the mode to preselect; null means the default choice in the load handler
        /// is used.
        /// </summary>
        private string elementDoZaladowania;

        #endregion

        #region Public Constructors

        public TrybyPublikacji()
        {
            // Runs before the language pass so that the controls it translates already exist.
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Must be set before the form loads, because it is read only in the load handler.
        /// </summary>
        public string ElementDoZaladowania
        {
            set
            {
                elementDoZaladowania = value;
            }
        }

        #endregion

        #region Private Methods

        private void TrybyPublikacji_Load(object sender, EventArgs e)
        {
            cbTrybPracy.BeginUpdate();
            cbTrybPracy.Items.Clear();
            Dictionary<string, TrybPublikacji> tmp = MenadzerKonfiguracji.Instance.ListaTrybowPublikacji;
            foreach (string klucz in tmp.Keys)
            {
                // Cloned so that edits made in the dialog never touch the configuration objects
                // before OK or Apply.
                TrybPublikacji nowa = tmp[klucz].UtworzKopie();
                tryby.Add(klucz, nowa);
                cbTrybPracy.Items.Add(tmp[klucz].Nazwa);
            }
            cbTrybPracy.EndUpdate();
            try
            {
                // Setting the selection raises SelectedIndexChanged, which fills the controls; any
                // exception from that is logged instead of stopping the form.
                if (elementDoZaladowania != null)
                    cbTrybPracy.SelectedItem = elementDoZaladowania;
                else
                    if (cbTrybPracy.Items.Count > 0)
                        cbTrybPracy.SelectedIndex = 1;
            }
            catch (Exception ex)
            {
                Lib.Log.Add(this.GetType(), Kategoria.Blad,
                    Lib.MenadzerJezykow.Instance.GetMsg(this, "BladUstawianiaTrybu"), ex);
            }
        }

        private void cbTrybPracy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbTrybPracy.Text == null) return;
            // Saves the outgoing mode first, so switching between modes keeps the unsaved edits in
            // its copy.
            if (ostatniElement != null)
                WczytajZKontrolek(ostatniElement);
            // The lookup expects the dictionary key to be the displayed name in lower case, for
            // example "Analityk" maps to "analityk"; a name without such a key throws.
            TrybPublikacji tryb = tryby[cbTrybPracy.Text.ToLower()];
            WypelnijKontrolki(tryb);
            ostatniElement = tryb;
        }

        private void WypelnijKontrolki(TrybPublikacji tryb)
        {
            // Both radio buttons are set explicitly, so an area value that is neither option
            // leaves both unchecked.
            rbObszarWydruku.Checked = (tryb.Obszar == ObszarPublikacji.Wydruku);
            rbWszystko.Checked = (tryb.Obszar == ObszarPublikacji.Wszystko);
            cbUsunFunkcje.Checked = tryb.UsunFunkcje;
            cbTnijMiedzyskoroszytowe.Checked = tryb.TnijLaczaMiedzyskoroszytowe;
            cbTnijWewnatrzskoroszytowe.Checked = tryb.TnijLaczaWewnatrzskoroszytowe;
            cbTylkoWartosci.Checked = tryb.TylkoWartosci;
            cbUsunKomentarze.Checked = tryb.UsunKomentarze;
            cbUsunUkryte.Checked = tryb.UsunUkryte;
            cbUsunFunkcje.Checked = tryb.UsunFunkcje;
            cbUsunVB.Checked = tryb.UsunObiektyVB;
        }

        private void WczytajZKontrolek(TrybPublikacji tryb)
        {
            // Nothing to save before the first selection, when no mode has been shown yet.
            if (tryb == null) return;
            // Any state other than the print-area radio being checked is stored as Wszystko.
            tryb.Obszar = rbObszarWydruku.Checked ? ObszarPublikacji.Wydruku : ObszarPublikacji.Wszystko;
            tryb.UsunFunkcje = cbUsunFunkcje.Checked;
            tryb.TnijLaczaMiedzyskoroszytowe = cbTnijMiedzyskoroszytowe.Checked; 
            tryb.TnijLaczaWewnatrzskoroszytowe = cbTnijWewnatrzskoroszytowe.Checked;
            tryb.TylkoWartosci = cbTylkoWartosci.Checked; 
            tryb.UsunKomentarze = cbUsunKomentarze.Checked;
            tryb.UsunUkryte = cbUsunUkryte.Checked;
            tryb.UsunFunkcje = cbUsunFunkcje.Checked;
            tryb.UsunObiektyVB = cbUsunVB.Checked;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Captures the edits of the mode still on screen, since they are otherwise saved only
            // on a selection change.
            WczytajZKontrolek(ostatniElement);
            Dictionary<string, TrybPublikacji> tmp = MenadzerKonfiguracji.Instance.ListaTrybowPublikacji;
            // Iterates over the configuration keys, so each configured mode needs a matching
            // working copy in tryby.
            foreach (string klucz in tmp.Keys)
            {
                TrybPublikacji stary = tryby[klucz];
                TrybPublikacji aktualny = tmp[klucz];
                aktualny.SkopiujWartosci(stary);
            }
            MenadzerKonfiguracji.Instance.ZapiszZmiany();
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The working copies are simply discarded; the configuration objects were never modified.
        /// </summary>
        private void btAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Same write-back as OK but keeps the form open; the working copies remain valid, so later
        /// edits can be applied again.
        /// </summary>
        private void btZastosuj_Click(object sender, EventArgs e)
        {
            WczytajZKontrolek(ostatniElement);
            Dictionary<string, TrybPublikacji> tmp = MenadzerKonfiguracji.Instance.ListaTrybowPublikacji;
            foreach (string klucz in tmp.Keys)
            {
                TrybPublikacji stary = tryby[klucz];
                TrybPublikacji aktualny = tmp[klucz];
                aktualny.SkopiujWartosci(stary);
            }
            MenadzerKonfiguracji.Instance.ZapiszZmiany();
        }

        private void btDomyslne_Click(object sender, EventArgs e)
        {
            // Matches the exact, case-sensitive display name; for a name with no case the controls
            // keep their values.
            switch (cbTrybPracy.Text)
            {
                case "Analityk" :
                    {
                        rbWszystko.Checked = true;
                        cbUsunFunkcje.Checked = true;
                        cbTnijMiedzyskoroszytowe.Checked = false;
                        cbTnijWewnatrzskoroszytowe.Checked = false;
                        cbTylkoWartosci.Checked = false;
                        cbUsunFunkcje.Checked = true;
                        cbUsunKomentarze.Checked = false;
                        cbUsunUkryte.Checked = false;
                        cbUsunVB.Checked = false;
                        break;
                    }
                case "Menadżer":
                    {
                        rbWszystko.Checked = true;
                        cbUsunFunkcje.Checked = true;
                        cbTnijMiedzyskoroszytowe.Checked = true;
                        cbTnijWewnatrzskoroszytowe.Checked = false;
                        cbTylkoWartosci.Checked = false;
                        cbUsunFunkcje.Checked = true;
                        cbUsunKomentarze.Checked = false;
                        cbUsunUkryte.Checked = false;
                        cbUsunVB.Checked = false;
                        break;
                    }
                case "Dyrektor":
                    {
                        rbObszarWydruku.Checked = true;
                        cbUsunFunkcje.Checked = true;
                        cbTnijMiedzyskoroszytowe.Checked = true;
                        cbTnijWewnatrzskoroszytowe.Checked = false;
                        cbTylkoWartosci.Checked = false;
                        cbUsunFunkcje.Checked = true;
                        cbUsunKomentarze.Checked = false;
                        cbUsunUkryte.Checked = true;
                        cbUsunVB.Checked = true;
                        break;
                    }
                case "Zarząd" :
                    {
                        rbObszarWydruku.Checked = true;
                        cbUsunFunkcje.Checked = true;
                        cbTnijMiedzyskoroszytowe.Checked = true;
                        cbTnijWewnatrzskoroszytowe.Checked = true;
                        cbTylkoWartosci.Checked = true;
                        cbUsunFunkcje.Checked = true;
                        cbUsunKomentarze.Checked = true;
                        cbUsunUkryte.Checked = true;
                        cbUsunVB.Checked = true;
                        break;
                    }
                case "Własny":
                    {
                        rbWszystko.Checked = true;
                        cbUsunFunkcje.Checked = true;
                        cbTnijMiedzyskoroszytowe.Checked = false;
                        cbTnijWewnatrzskoroszytowe.Checked = false;
                        cbTylkoWartosci.Checked = false;
                        cbUsunFunkcje.Checked = true;
                        cbUsunKomentarze.Checked = true;
                        cbUsunUkryte.Checked = true;
                        cbUsunVB.Checked = false;
                        break;
                    }
            }
            // Stores the preset only in the working copy of the shown mode; it reaches the
            // configuration on OK or Apply.
            WczytajZKontrolek(ostatniElement);    
        }

        #endregion

    }
}
