using System;
using System.Drawing;
using System.Windows.Forms;
using MireMex.Model;
using MireMex.Model.Struktura;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Okno dodania atrybutu do wymiaru lub edycji atrybutu wymiaru (edytowana jest kopia atrybutu).
    /// </summary>
    public class DodajEdytujAtrybutWymiaru : Form
    {
        private readonly Model.Model model;
        private readonly Wymiar wymiar;
        protected readonly TextBox tbNazwa = new TextBox() { Name = "tbNazwa" };
        protected readonly ComboBox cbTypWartosci = new ComboBox() { Name = "cbTypWartosci", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox cbZdefiniowanaListaWartosci = new CheckBox() { Name = "cbZdefiniowanaListaWartosci", Text = "Ogranicz wartości do zdefiniowanej listy" };
        private readonly CheckBox cbWiecejPol = new CheckBox() { Name = "cbWiecejPol", Text = "Widoczny w kostce jako więcej pól" };
        private readonly Button bDodaj = new Button() { Name = "bDodaj", Text = "Dodaj" };
        private AtrybutWymiaru atrybutWymiaru;

        /// <summary>
        /// Nowy atrybut zbudowany z wartości okna przy pierwszym odczycie; każdy odczyt zwraca ten sam obiekt
        /// </summary>
        public AtrybutWymiaru AtrybutWymiaru
        {
            get
            {
                // Enum values start at 1 and list positions at 0, as in EdytujWymiar.
                return atrybutWymiaru ?? (atrybutWymiaru = new AtrybutWymiaru(model, wymiar, tbNazwa.Text, (TypWartosci)(cbTypWartosci.SelectedIndex + 1),
                    cbZdefiniowanaListaWartosci.Checked, cbWiecejPol.Checked));
            }
        }

        /// <summary>
        /// Dodanie atrybutu do wymiaru
        /// </summary>
        public DodajEdytujAtrybutWymiaru(Wymiar _wymiar)
        {
            model = _wymiar.Model;
            wymiar = _wymiar;
            Name = "DodajEdytujAtrybutWymiaru";
            Text = "Dodaj atrybut wymiaru";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 180);
            cbTypWartosci.Items.AddRange(new object[] { "Liczba zmiennoprzecinkowa", "Liczba całkowita", "Moneta", "Tekst", "Data" });
            cbTypWartosci.SelectedIndex = (int)TypWartosci.twTekst - 1;
            Controls.Add(new Label() { Name = "lNazwa", Text = "Nazwa atrybutu:", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label() { Name = "lTypWartosci", Text = "Typ wartości:", Location = new Point(12, 43), AutoSize = true });
            tbNazwa.SetBounds(120, 12, 228, 20);
            cbTypWartosci.SetBounds(120, 40, 228, 21);
            cbZdefiniowanaListaWartosci.SetBounds(12, 72, 336, 20);
            cbWiecejPol.SetBounds(12, 98, 336, 20);
            bDodaj.SetBounds(164, 140, 90, 26);
            bDodaj.Click += bDodaj_Click;
            tbNazwa.TextChanged += delegate { bDodaj.Enabled = tbNazwa.Text.Trim() != ""; };
            bDodaj.Enabled = false;
            Button bAnuluj = new Button() { Name = "bAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            bAnuluj.SetBounds(258, 140, 90, 26);
            Controls.AddRange(new Control[] { tbNazwa, cbTypWartosci, cbZdefiniowanaListaWartosci, cbWiecejPol, bDodaj, bAnuluj });
            CancelButton = bAnuluj;
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
        }

        /// <summary>
        /// Edycja atrybutu wymiaru
        /// </summary>
        public DodajEdytujAtrybutWymiaru(AtrybutWymiaru atrybutWymiaru)
            : this(atrybutWymiaru.Wymiar)
        {
            model = atrybutWymiaru.Model;
            Text = "Edytuj atrybut wymiaru";
            bDodaj.Text = "Zapisz";
            tbNazwa.Text = atrybutWymiaru.Nazwa;
            int idx = (int)atrybutWymiaru.TypWartosci - 1;
            cbTypWartosci.SelectedIndex = idx >= 0 && idx < cbTypWartosci.Items.Count ? idx : -1;
            cbZdefiniowanaListaWartosci.Checked = atrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy;
            cbWiecejPol.Checked = atrybutWymiaru.WidocznyJakoWiecejPolWKostce;
        }

        private void bDodaj_Click(object sender, EventArgs e)
        {
            // An invalid name keeps the dialog open, as in EdytujWymiar.
            if (!Model.Model.CzyNazwaOLAPPoprawna(tbNazwa.Text)) return;
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// Edycja atrybutu wymiaru wspólnego w modelu: nazwa i typ wartości należą do definicji wymiaru wspólnego i nie są zmieniane.
    /// </summary>
    public class EdytujAtrybutWymiaruWspolnego : DodajEdytujAtrybutWymiaru
    {
        public EdytujAtrybutWymiaruWspolnego(AtrybutWymiaru atrybutWymiaru)
            : base(atrybutWymiaru)
        {
            Name = "EdytujAtrybutWymiaruWspolnego";
            tbNazwa.Enabled = cbTypWartosci.Enabled = false;
        }
    }
}
