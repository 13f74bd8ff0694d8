/*
 * Dialog for adding a dimension: the user either defines a new one (name, description, value type,
 * options) or picks an existing shared dimension from a list loaded from the model's data server.
 * UstalAktywnoscKontrolek runs on each radio, name and list change, and keeps the inputs and the
 * add button in step with the chosen mode. bDodaj_Click checks the names against the model and
 * sets DialogResult to OK only when every check passes. UtworzNowyWymiar then builds the Wymiar
 * and its attribute chain from the same control state.
 */
using System;
using System.Windows.Forms;
using MireMex.Kontrolki;

namespace MireMex.Model.Struktura.Wymiary
{
	public partial class DodajWymiar : Form
	{
        /// <summary>
        /// May be null; then the shared list is not loaded and the SQL name and uniqueness checks
        /// in bDodaj_Click are skipped.
        /// </summary>
        private Model model;

        public string NazwaWymiaru
        {
            get { return tbNazwaWymiaru.Text; }
        }

        public string OpisWymiaru
        {
            get { return tbOpisWymiaru.Text; }
        }

        public TypWartosci TypWartosci
        {
            // The cast depends on the item order set in the constructor: index 0 maps to enum
            // value 1, so the fourth item (index 3) gives value 4.
            get { return (TypWartosci)(cbTypWartosci.SelectedIndex + 1); }
        }

        public bool DodajNowyWymiar
        {
            get { return this.rbNowyWymiar.Checked; }
        }

        public bool DodajWymiarWspolny
        {
            get { return this.rbIstniejacyWymiarWspolny.Checked; }
        }

        public bool WymiarMaZdefiniowanaListeWartosci
        {
            get { return cbZdefiniowanaListaWartosci.Checked; }
        }

        public DodajWymiar( Model _model, bool _pokazWyborWymiarowWspolnych )
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            this.model = _model;
            // The designer's items are replaced by localized texts in the same order; reordering
            // them would change what TypWartosci returns.
            this.cbTypWartosci.Items.Clear();
            cbTypWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "LiczbaZmiennoprzecinkowa"));
            cbTypWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "LiczbaCalkowita"));
            cbTypWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Moneta"));
            cbTypWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Tekst"));
            cbTypWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Data"));
            // With five items this is always true, so the fourth entry is the default.
            if (cbTypWartosci.Items.Count > 3)
                cbTypWartosci.SelectedIndex = 3;

            if (_model != null)
            {
                lbListaWymiarowWspolnych.DataSource = MenadzerModelu.Instance.PobierzListeAtrybutowWymiarowWspolnych(model.SerwerDanych);
                if (lbListaWymiarowWspolnych.Items.Count > 0)
                    lbListaWymiarowWspolnych.SelectedIndex = 0;
            }

            // rbNowyWymiar keeps its designer Checked state, so the dialog still works, in
            // new-dimension mode only. The remaining controls move up 30 px and the form shrinks
            // by 210 px to close the gap.
            if (_pokazWyborWymiarowWspolnych == false)
            {
                this.rbNowyWymiar.Visible = false;
                this.rbIstniejacyWymiarWspolny.Visible = false;
                this.lbListaWymiarowWspolnych.Visible = false;
                this.line1.Visible = false;
                this.cbWiecejPolWymiarWspolny.Visible = false;
                this.lNazwaWymiaru.Top -= 30;
                this.tbNazwaWymiaru.Top -= 30;
                this.lOpisWymiaru.Top -= 30;
                this.tbOpisWymiaru.Top -= 30;
                this.lTypWartosci.Top -= 30;
                this.cbTypWartosci.Top -= 30;
                this.cbZdefiniowanaListaWartosci.Top -= 30;
                this.cbWiecejPol.Top -= 30;
                this.Height -= 210;
            }
        }

        public DodajWymiar(Model _model) : this(_model, true)
        {
        }

        /// <summary>
        /// Returns null if neither radio button is checked.
        /// </summary>
        public Wymiar UtworzNowyWymiar()
        {
            Wymiar wymiar = null;
            if (rbNowyWymiar.Checked)
            {
                wymiar = new Wymiar(model, NazwaWymiaru, OpisWymiaru, false);
                wymiar.AtrybutWymiaru = new AtrybutWymiaru(model, wymiar, NazwaWymiaru, this.TypWartosci, cbZdefiniowanaListaWartosci.Checked, cbWiecejPol.Checked);
            }
            if (rbIstniejacyWymiarWspolny.Checked)
            {
                // Relies on a selected item, which the add button's enable rule requires.
                WspolnyAtrybutWymiaru atrybut = (WspolnyAtrybutWymiaru)lbListaWymiarowWspolnych.SelectedItem;
                // The shared attribute's name serves as both name and description, and the copy is
                // locked.
                wymiar = new Wymiar(model, atrybut.Nazwa, atrybut.Nazwa, true/*wspólny*/, atrybut.WymiarCzasu, atrybut.RodzajWymiaruCzasu, atrybut.WymiarCzasuOd, atrybut.WymiarCzasuDo, false);
                wymiar.Zablokowany = true;
                AtrybutWymiaru atrybutWynik = new AtrybutWymiaru(model, wymiar, atrybut.Nazwa, atrybut.TypWartosci, atrybut.OgraniczWartoscDoZdefiniowanejListy, cbWiecejPolWymiarWspolny.Checked);
                wymiar.AtrybutWymiaru = atrybutWynik;

                // Copies the whole chain, linking each copy both ways. For example, A→B→C yields
                // A'→B'→C', with B'.AtrybutNadrzedny = A'. The shared more-fields checkbox applies
                // to every level.
                while (atrybut.AtrybutPodrzedny != null)
                {
                    atrybut = atrybut.AtrybutPodrzedny;
                    atrybutWynik.AtrybutPodrzedny = new AtrybutWymiaru(model, wymiar, atrybut.Nazwa, atrybut.TypWartosci, atrybut.OgraniczWartoscDoZdefiniowanejListy, cbWiecejPolWymiarWspolny.Checked);
                    atrybutWynik.AtrybutPodrzedny.AtrybutNadrzedny = atrybutWynik;
                    atrybutWynik = atrybutWynik.AtrybutPodrzedny;
                }
            }
            return wymiar;
        }

        private void UstalAktywnoscKontrolek()
        {
            lbListaWymiarowWspolnych.Enabled = rbIstniejacyWymiarWspolny.Checked;
            // Trim keeps the button disabled for a name made only of spaces.
            bDodaj.Enabled = (rbNowyWymiar.Checked && tbNazwaWymiaru.Text.Trim() != "") || (rbIstniejacyWymiarWspolny.Checked && lbListaWymiarowWspolnych.SelectedIndex != -1);
            tbNazwaWymiaru.Enabled = rbNowyWymiar.Checked;
            tbOpisWymiaru.Enabled = rbNowyWymiar.Checked;
            cbTypWartosci.Enabled = rbNowyWymiar.Checked;
            cbZdefiniowanaListaWartosci.Enabled = rbNowyWymiar.Checked;
        }

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            UstalAktywnoscKontrolek();
        }

        private void tbNazwaWymiaru_TextChanged(object sender, EventArgs e)
        {
            UstalAktywnoscKontrolek();
        }

        private void lbListaWymiarowWspolnych_SelectedIndexChanged(object sender, EventArgs e)
        {
            UstalAktywnoscKontrolek();
        }

        private void bDodaj_Click(object sender, EventArgs e)
        {
            // Converted once; the checks and the error messages below use the converted form.
            string nazwaWymiaru = Model.KonwertujNaNazweSQL(tbNazwaWymiaru.Text);

            if (rbNowyWymiar.Checked)
            {
                // Returns without showing a message here, and the dialog stays open.
                if (Model.CzyNazwaOLAPPoprawna(tbNazwaWymiaru.Text) == false)
                    return;

                // An empty converted name is rejected with its own message.
                if (nazwaWymiaru.Length == 0)
                {
                    Lib.Komunikaty.ShowError(string.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "NazwaWymiaruMusiZaczynacSieOdLitery"), nazwaWymiaru), null);
                    return;
                }

                // The new name must be a valid SQL name and must clash with neither an existing
                // dimension name nor a dimension attribute name.
                if (model != null)
                {
                    if (!Model.CzyNazwaSQLPoprawna(nazwaWymiaru))
                    {
                        Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "NazwaWymiaruBledna"), null);
                        return;
                    }

                    if (!model.CzyNazwaSQLWymiaruUnikalna(null, nazwaWymiaru))
                    {
                        Lib.Komunikaty.ShowError(string.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "NazwaWymiaruNieUnikalna"), nazwaWymiaru), null);
                        return;
                    }

                    if (!model.CzyNazwaSQLAtrybutuWymiaruUnikalna(null, nazwaWymiaru))
                    {
                        Lib.Komunikaty.ShowError(string.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "NazwaAtrybutuWymiaruNieUnikalna"), nazwaWymiaru), null);
                        return;
                    }
                }
            }

            if (rbIstniejacyWymiarWspolny.Checked)
            {
                WspolnyAtrybutWymiaru atrybut = (WspolnyAtrybutWymiaru)lbListaWymiarowWspolnych.SelectedItem;
                // Every attribute in the chain is checked, and the first clash stops with an
                // error.
                while (atrybut != null)
                {
                    if (model != null)
                    {
                        if (!model.CzyNazwaSQLWymiaruUnikalna(null, atrybut.NazwaSQL) || !model.CzyNazwaSQLAtrybutuWymiaruUnikalna(null, atrybut.NazwaSQL))
                        {
                            Lib.Komunikaty.ShowError(string.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "NazwaJednegoZAtrybutowWymiaruNieUnikalna"), atrybut.NazwaSQL), null);
                            return;
                        }
                    }
                    atrybut = atrybut.AtrybutPodrzedny;
                }
            }
            // Reached only when all checks pass. Any earlier return leaves DialogResult unset, so
            // the form stays open for correction.
            this.DialogResult = DialogResult.OK;
        }
	}
}
