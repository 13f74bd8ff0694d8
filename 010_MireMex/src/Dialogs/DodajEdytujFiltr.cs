/*
 * Edits a filter definition through a chain of dependent combo boxes: choosing a source fills the
 * hierarchies, choosing a hierarchy fills its levels, and choosing a level resets the anchor and
 * the picked values. Each handler selects its first item, so one change cascades down the chain
 * and ends in WlaczPola, which enables only the controls whose parent has a selection. When an
 * existing filter is passed in, Binduj replays that cascade in order before restoring the anchor
 * and values. After the save button's checks pass, the dialog closes with OK and the caller reads
 * the Filtr property.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Lib;
using Lib.LogObjects;
using MireMex.BuforStruktury;
using MireMex.BuforStruktury.Obiekty;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.Zrodla;

namespace MireMex.Dialogs
{
    public partial class DodajEdytujFiltr : Form
    {
        /// <summary>
        /// Depth of the filter counted from the anchor's level down to the selected level,
        /// inclusive. For example, with the level at index 3 and the anchor found at level 1, this
        /// gives 1 + 3 - 1 = 3. A negative level from the structure buffer is treated as 0, so that
        /// case counts from the top level.
        /// </summary>
        private int LiczbaPoziomow
        {
            get
            {
                Hierarchia wybranaHierarchia = cbWymiar.SelectedItem as Hierarchia;
                if (wybranaHierarchia == null)
                    return 0;

                int poziom = BuforStruktury.BuforStruktury.PoziomObiektu(cbZrodlo.SelectedItem as IZrodlo, wybranaHierarchia.NazwaUnikalna, lbUchwyt.Text);

                if (poziom < 0)
                    poziom = 0;

                return (1 + cbSzczegolowosc.SelectedIndex - poziom);
            }
        }

        /// <summary>
        /// Builds a new Filtr from the current control values on each read. A missing hierarchy or
        /// level becomes an empty string. The source is resolved again from its display text.
        /// </summary>
        public Filtr Filtr
        {
            get
            {
                // The mode is chosen by comparing the shown text with the localized "Plaska"
                // message, so both sides must come from the same language manager.
                SposobWizualizacji sposob = cbWizualizacja.SelectedItem.ToString() == Lang.GetMsg("Plaska") ? SposobWizualizacji.Plaski : SposobWizualizacji.Hierarchiczny;
                string wymiar = "";
                string szczegolowosc = "";
                if (cbWymiar.SelectedItem is Hierarchia)
                    wymiar = ((Hierarchia)cbWymiar.SelectedItem).NazwaUnikalna;
                if (cbSzczegolowosc.SelectedItem is Poziom)
                    szczegolowosc = ((Poziom)cbSzczegolowosc.SelectedItem).NazwaUnikalna;

                var zrodlo = MenadzerKonfiguracji.Instance.PobierzZrodloKostekLubZrodloModelSkoroszytu(cbZrodlo.Text);

                // StaraNazwa carries the name the dialog was opened with, which is null for a new
                // filter.
                var filtr = new Filtr(tbNazwa.Text, zrodlo, wymiar, szczegolowosc, lbUchwyt.Text, sposob, _wybraneWartosci, LiczbaPoziomow) { StaraNazwa = _staraNazwa };

                return filtr;
            }
        }


        public static readonly IManagerJezykow Lang = MenadzerJezykow.ForDialog(typeof(DodajEdytujFiltr));
        /// <summary>
        /// Null when adding a new filter and the original name when editing. The save check uses it
        /// to decide whether the name changed.
        /// </summary>
        readonly string _staraNazwa = "";

        List<Obiekt> _wybraneWartosci;

        public DodajEdytujFiltr(Filtr filtr)
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);

            _staraNazwa = filtr == null ? null : filtr.Nazwa;
            Binduj(filtr);
        }
        
        /// <summary>
        /// Fills the controls first, because choosing the source triggers the handlers that load
        /// the hierarchies and levels the later selections search.
        /// </summary>
        private void Binduj(Filtr filtr)
        {
            ZaladujDane();
            if (filtr == null)
                return;

            tbNazwa.Text = filtr.Nazwa;
            // If the saved source is no longer in the list, the default selection from ZaladujDane
            // is kept.
            if (cbZrodlo.Items.Contains(filtr.Zrodlo))
                cbZrodlo.SelectedItem = filtr.Zrodlo;
            

            // Selecting the hierarchy reloads the levels and selects the first one, so the level
            // must be restored after it.
            ZaznaczHierarchie(filtr.Wymiar);
            ZaznaczSzczegolowosc(filtr.Szczegolowosc);
            // Set last, because every level change clears the anchor label and the picked values.
            lbUchwyt.Text = filtr.Uchwyt;
            _wybraneWartosci = filtr.WybraneWartosci;
        }

        /// <summary>
        /// Only cube sources, and model sources that have an OLAP cube, are listed, next to a
        /// localized prompt item. Sorting is turned on after the items are added, so index 0 is the
        /// first item in sorted order. Setting it fires cbZrodlo_SelectedIndexChanged.
        /// </summary>
        private void ZaladujDane()
        {
            cbZrodlo.Items.Clear();
            cbZrodlo.Items.Add(Lang.GetMsg("WybierzZrodlo"));

            var zrodla = MenadzerKonfiguracji.Instance.PobierzListeZrodelSkoroszytuILokalnych();
            foreach (var zrodlo in zrodla)
                if (zrodlo is ZrodloKostek ||
                (zrodlo is ZrodloModel && ((ZrodloModel)zrodlo).KostkaOLAP != null))
                    cbZrodlo.Items.Add(zrodlo);

            cbZrodlo.Sorted = true;

            if (cbZrodlo.Items.Count > 0)
                cbZrodlo.SelectedIndex = 0;

            cbWizualizacja.Items.Clear();
            cbWizualizacja.Items.Add(Lang.GetMsg("Plaska"));

            cbWizualizacja.SelectedIndex = 0;
        }

        /// <summary>
        /// Compares unique names exactly. If nothing matches, the current selection stays. If
        /// several match, the last one wins.
        /// </summary>
        private void ZaznaczHierarchie(string nazwa)
        {
            foreach (var item in cbWymiar.Items)
                if (item is Hierarchia && ((Hierarchia) item).NazwaUnikalna == nazwa)
                    cbWymiar.SelectedItem = item;
        }

        private void ZaznaczSzczegolowosc(string nazwa)
        {
            foreach (var item in cbSzczegolowosc.Items)
                if (item is Poziom && ((Poziom)item).NazwaUnikalna == nazwa)
                    cbSzczegolowosc.SelectedItem = item;
        }

        /// <summary>
        /// The prompt string is not an IZrodlo, so choosing it leaves the hierarchy list empty. The
        /// hierarchies of all dimensions are merged into one list. A failure in the structure
        /// buffer is logged and shown, and the enabling step still runs.
        /// </summary>
        private void cbZrodlo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            IZrodlo wybraneZrodlo = cbZrodlo.SelectedItem as IZrodlo;
            try
            {
                cbWymiar.Items.Clear();
                if (wybraneZrodlo != null)
                {
                    List<BuforStruktury.Obiekty.Wymiar> wymiary = BuforStruktury.BuforStruktury.PobierzWymiary(wybraneZrodlo);
                    if (wymiary != null)
                    {
                        List<Hierarchia> lista = new List<Hierarchia>();
                        foreach (BuforStruktury.Obiekty.Wymiar wymiar in wymiary)
                        {
                            lista.AddRange(wymiar.Hierarchie);
                        }

                        // Selecting index 0 below fires cbWymiar_SelectedIndexChanged, which fills
                        // the levels.
                        cbWymiar.Items.AddRange(lista.ToArray());

                        if (cbWymiar.Items.Count > 0)
                            cbWymiar.SelectedIndex = 0;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Add(GetType(), Kategoria.BladKrytyczny, Lang.GetMsg("NieUdaloSiePolaczycZeZrodlem"), ex);
                Komunikaty.ShowError(Lang.GetMsg("NieUdaloSiePolaczycZeZrodlem"), ex);
            }
            WlaczPola();
        }

        /// <summary>
        /// Rebuilds the level list for the chosen hierarchy. Selecting its first level fires
        /// cbSzczegolowosc_SelectedIndexChanged, which clears any anchor.
        /// </summary>
        private void cbWymiar_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cbSzczegolowosc.Items.Clear();
            try
            {
                Hierarchia wybranaHierarchia = cbWymiar.SelectedItem as Hierarchia;

                if (wybranaHierarchia != null)
                {
                    cbSzczegolowosc.Items.AddRange(wybranaHierarchia.Poziomy.ToArray());

                    if (cbSzczegolowosc.Items.Count > 0)
                        cbSzczegolowosc.SelectedIndex = 0;
                }
            }
            catch (System.Exception ex)
            {
                Log.Add(GetType(), Kategoria.BladKrytyczny, Lang.GetMsg("NieUdaloSiePobracListyWymiarow"), ex);
                Komunikaty.ShowError(Lang.GetMsg("NieUdaloSiePobracListyWymiarow"), ex);
            }
            WlaczPola();
        }

        /// <summary>
        /// Clears and disables whatever depends on a missing selection. The link to pick an anchor
        /// is not set here; the level handler controls it.
        /// </summary>
        private void WlaczPola()
        {
            IZrodlo wybranoZrodlo = cbZrodlo.SelectedItem as IZrodlo;
            if (wybranoZrodlo == null)
            {
                cbWymiar.Items.Clear();
                cbSzczegolowosc.Items.Clear();
                lbUchwyt.Enabled = cbSzczegolowosc.Enabled = cbWymiar.Enabled = false;
            }
            else
            {
                cbWymiar.Enabled = true;
                Hierarchia wymiarHierarchia = cbWymiar.SelectedItem as Hierarchia;

                if (wymiarHierarchia == null)
                {
                    cbSzczegolowosc.Items.Clear();
                    lbUchwyt.Enabled = cbSzczegolowosc.Enabled = false;
                }
                else
                {
                    lbUchwyt.Enabled = cbSzczegolowosc.Enabled = true;
                }
            }
        }

        private void llWybierzUchwyt_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            IZrodlo zrodlo = cbZrodlo.SelectedItem as IZrodlo;
            Hierarchia wymiar = cbWymiar.SelectedItem as Hierarchia;
            Poziom szczegolowosc = cbSzczegolowosc.SelectedItem as Poziom;
            int szczegolowoscIndex = cbSzczegolowosc.SelectedIndex;
            // An empty label is passed as null, so the picker starts with no anchor.
            string uchwyt = string.IsNullOrEmpty(lbUchwyt.Text.ToString()) ? null : lbUchwyt.Text;
            if (zrodlo == null)
                Komunikaty.ShowError(Lang.GetMsg("ProszeWybracZrodloDanych"), null);
            else if (wymiar == null)
                Komunikaty.ShowError(Lang.GetMsg("ProszeWybracHierarchie"), null);
            else if (szczegolowosc == null)
                Komunikaty.ShowError(Lang.GetMsg("ProszeWybracSzczegolowosc"), null);
            else
            {
                // The picker gets the level index rather than the level object. Only an OK result
                // replaces the anchor.
                WyborUchwytuFiltru wf = new WyborUchwytuFiltru(wymiar, uchwyt, szczegolowoscIndex);
                wf.ShowDialog();
                if (wf.DialogResult == DialogResult.OK)
                {
                    lbUchwyt.Text = wf.Wybrany;
                }
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, leaving the dialog open.
        /// </summary>
        private void btZapisz_Click(object sender, System.EventArgs e)
        {
            if (tbNazwa.Text.Trim().Length == 0)
            {
                Komunikaty.ShowError(Lang.GetMsg("ProszePodacNazweFiltru"), null);
                return;
            }

            // The duplicate-name lookup is skipped when an edited filter keeps its old name,
            // ignoring case, so saving it unchanged does not clash with itself.
            if ((_staraNazwa == null || !_staraNazwa.Equals(tbNazwa.Text.Trim(), System.StringComparison.CurrentCultureIgnoreCase))
                && MenadzerFiltrow.Instancja.ZnajdzPoNazwie(tbNazwa.Text.Trim()) != null)
            {
                Komunikaty.ShowError(Lang.GetMsg("FiltrONazwieIstnieje"), null);
                return;
            }

            if (cbZrodlo.SelectedItem == null)
            {
                Komunikaty.ShowError(Lang.GetMsg("ProszeWybracZrodloDanych"), null);
                return;
            }

            // A selected item must also resolve by its text to a configured source, because the
            // Filtr property looks it up the same way.
            if (MenadzerKonfiguracji.Instance.PobierzZrodloKostekLubZrodloModelSkoroszytu(cbZrodlo.Text) == null)
            {
                Komunikaty.ShowError(Lang.GetMsg("ProszeWybracZrodloDanych"), null);
                return;
            }

            if (cbWymiar.SelectedItem == null)
            {
                Komunikaty.ShowError(Lang.GetMsg("ProszeWybracWymiar"), null);
                return;
            }

            if (cbSzczegolowosc.SelectedItem == null)
            {
                Komunikaty.ShowError(Lang.GetMsg("ProszeWybracSzczegolowosc"), null);
                return;
            }

            if (cbWizualizacja.SelectedItem == null)
            {
                Komunikaty.ShowError(Lang.GetMsg("ProszeOkreslicSposobWizualizacji"), null);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Any level change makes the old anchor and the picked values invalid. Picking an anchor
        /// is enabled only below the first level, so at index 0 the link is disabled.
        /// </summary>
        private void cbSzczegolowosc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            lbUchwyt.Text = "";
            _wybraneWartosci = new List<Obiekt>();
            llWybierzUchwyt.Enabled = cbSzczegolowosc.SelectedIndex > 0;
        }
    }
}
