using System;
using System.Drawing;
using System.Windows.Forms;
using Lib;
using MireMex.Managers;
using MireMex.Model.Serwery;
using MireMex.Model.Zrodla;

namespace MireMex.Model.Struktura
{
    /// <summary>
    /// Okno dodania modelu na serwerze danych, edycji właściwości modelu (opis, kostka OLAP) lub
    /// podania nazwy i kostki kopii modelu (bez zapisu).
    /// </summary>
    public class DodajModel : Form
    {
        private readonly Model model;
        private readonly bool zapisz;
        private ISerwerDanych serwerDanych;
        private readonly TextBox tbNazwa = new TextBox() { Name = "tbNazwa" };
        private readonly TextBox tbOpis = new TextBox() { Name = "tbOpis", Multiline = true };
        private readonly CheckBox cbKostkaOLAP = new CheckBox() { Name = "cbKostkaOLAP", Text = "Twórz kostkę OLAP" };
        private readonly ComboBox cbSerwerOLAP = new ComboBox() { Name = "cbSerwerOLAP", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbSposobProcesowania = new ComboBox() { Name = "cbSposobProcesowania", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button bDodaj = new Button() { Name = "bDodaj", Text = "Dodaj" };
        private Model wynik;

        /// <summary>
        /// Model dodany, edytowany lub (w trybie kopii) opisujący nazwę, serwer i kostkę kopii
        /// </summary>
        public Model Model { get { return wynik; } }

        public DodajModel() : this(null, null, null, true) { }

        public DodajModel(Model _model) : this(_model, _model.SerwerDanych, _model.KostkaOLAP != null ? _model.KostkaOLAP.SerwerKostek : null, true) { }

        public DodajModel(Model _model, ISerwerDanych _serwerDanych, ISerwerKostek _serwerKostek, bool _zapisz)
        {
            model = _model;
            serwerDanych = _serwerDanych;
            zapisz = _zapisz;
            Name = "DodajModel";
            Text = model == null ? "Dodaj model" : "Właściwości modelu";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(400, 300);

            foreach (ZrodloKostek zk in MenadzerKonfiguracji.Instance.PobierzListeLokalnychZrodelKostek())
                if (_serwerKostek == null || !_serwerKostek.Porownaj(zk.SerwerKostek)) cbSerwerOLAP.Items.Add(zk.SerwerKostek);
            if (_serwerKostek != null) cbSerwerOLAP.Items.Insert(0, _serwerKostek);
            cbSerwerOLAP.SelectedIndex = cbSerwerOLAP.Items.Count > 0 ? 0 : -1;
            // Combo index 0 becomes enum value 1, as in WyborRodzajuPublikacji.
            cbSposobProcesowania.Items.AddRange(new object[] { TypProcesowaniaKostki.MOLAP, TypProcesowaniaKostki.ROLAP, TypProcesowaniaKostki.HOLAP, TypProcesowaniaKostki.DOLAP });
            cbSposobProcesowania.SelectedIndex = 0;

            Controls.Add(new Label() { Name = "lNazwa", Text = "Nazwa modelu:", Location = new Point(12, 12), AutoSize = true });
            Controls.Add(new Label() { Name = "lOpis", Text = "Opis:", Location = new Point(12, 58), AutoSize = true });
            Controls.Add(new Label() { Name = "lSposobProcesowania", Text = "Sposób procesowania:", Location = new Point(12, 226), AutoSize = true });
            tbNazwa.SetBounds(12, 28, 376, 20);
            tbOpis.SetBounds(12, 74, 376, 90);
            cbKostkaOLAP.SetBounds(12, 172, 376, 20);
            cbSerwerOLAP.SetBounds(12, 196, 376, 21);
            cbSposobProcesowania.SetBounds(140, 222, 248, 21);
            bDodaj.SetBounds(202, 262, 90, 26);
            Button bAnuluj = new Button() { Name = "bAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            bAnuluj.SetBounds(298, 262, 90, 26);
            Controls.AddRange(new Control[] { tbNazwa, tbOpis, cbKostkaOLAP, cbSerwerOLAP, cbSposobProcesowania, bDodaj, bAnuluj });
            CancelButton = bAnuluj;
            bDodaj.Click += bDodaj_Click;
            tbNazwa.TextChanged += UstalAktywnoscKontrolek;
            cbKostkaOLAP.CheckedChanged += UstalAktywnoscKontrolek;

            if (model != null)
            {
                // The SQL name of an existing model names its database, so the name is not edited here.
                tbNazwa.Text = model.Nazwa;
                tbNazwa.Enabled = false;
                tbOpis.Text = model.OpisUzytkownika;
                cbKostkaOLAP.Checked = model.KostkaOLAP != null;
                if (model.KostkaOLAP != null) cbSposobProcesowania.SelectedItem = model.KostkaOLAP.TypProcesowaniaKostki;
                bDodaj.Text = "Zapisz";
            }
            else
                cbKostkaOLAP.Checked = _serwerKostek != null;
            UstalAktywnoscKontrolek(null, EventArgs.Empty);
            MenadzerJezykow.Instance.ApplyForForm(this);
        }

        public void SetSerwer(ISerwerDanych _serwerDanych)
        {
            serwerDanych = _serwerDanych;
        }

        private void UstalAktywnoscKontrolek(object sender, EventArgs e)
        {
            cbSerwerOLAP.Enabled = cbSposobProcesowania.Enabled = cbKostkaOLAP.Checked;
            bDodaj.Enabled = tbNazwa.Text.Trim() != "" && (!cbKostkaOLAP.Checked || cbSerwerOLAP.SelectedIndex != -1);
        }

        private void bDodaj_Click(object sender, EventArgs e)
        {
            if (!Model.CzyNazwaOLAPPoprawna(tbNazwa.Text)) return;
            // A new model (also a copy) needs a name whose SQL form is unique on the server.
            if (model == null && !MenadzerModelu.Instance.NazwaModeluUnikalna(serwerDanych, Model.KonwertujNaNazweSQL(tbNazwa.Text), Int32.MinValue))
            {
                Komunikaty.ShowError("Model o takiej nazwie już istnieje", null);
                return;
            }

            Model m = model ?? new Model(int.MinValue, int.MinValue, tbNazwa.Text, tbOpis.Text, false);
            m.OpisUzytkownika = tbOpis.Text;
            m.SerwerDanych = serwerDanych;
            m.KostkaOLAP = cbKostkaOLAP.Checked ? new KostkaOLAP((ISerwerKostek)cbSerwerOLAP.SelectedItem, (TypProcesowaniaKostki)cbSposobProcesowania.SelectedItem) : null;
            // The model is saved only when asked; a failed save keeps the dialog open.
            if (zapisz && !MenadzerModelu.Instance.ZapiszModel(serwerDanych, m)) return;

            wynik = m;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
