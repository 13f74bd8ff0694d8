using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MireMex.Model.Struktura.Uprawnienia
{
    /// <summary>
    /// Okno dialogowe dodania/edycji użytkownika
    /// </summary>
    public class DodajEdytujUzytkownika : Form
    {
        private CzyMoznaDodacUzytkownikaDelegate czyMoznaDodacUzytkownika;
        private readonly UzytkownikNode uzytkownik;
        private readonly TextBox tbImie = new TextBox() { Name = "tbImie" };
        private readonly TextBox tbNazwisko = new TextBox() { Name = "tbNazwisko" };
        private readonly TextBox tbLogin = new TextBox() { Name = "tbLogin" };
        private readonly TextBox tbHaslo = new TextBox() { Name = "tbHaslo", UseSystemPasswordChar = true };
        private readonly ComboBox cbGrupa = new ComboBox() { Name = "cbGrupa", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button bDodaj = new Button() { Name = "bDodaj" };

        /// <summary>
        /// Zdarzenie występujące przy próbie dodania użytkownika do listy
        /// </summary>
        public event CzyMoznaDodacUzytkownikaDelegate CzyMoznaDodacUzytkownika
        {
            add { czyMoznaDodacUzytkownika += value; }
            remove { czyMoznaDodacUzytkownika -= value; }
        }

        public string Imie { get { return tbImie.Text; } }
        public string Nazwisko { get { return tbNazwisko.Text; } }
        public string Login { get { return tbLogin.Text; } }
        public string Haslo { get { return tbHaslo.Text; } }
        /// <summary>
        /// Nazwa wybranej grupy
        /// </summary>
        public string Grupa { get { return cbGrupa.Text; } }

        /// <summary>
        /// Konstruktor okna dialogowego do edycji użytkownika (grupa użytkownika nie jest zmieniana)
        /// </summary>
        public DodajEdytujUzytkownika(List<GrupaNode> grupy, UzytkownikNode uzytkownikNode)
            : this(grupy, uzytkownikNode, uzytkownikNode.Parent as GrupaNode)
        {
        }

        /// <summary>
        /// Konstruktor okna dialogowego; uzytkownikNode == null oznacza dodanie użytkownika do grupy grupaNode
        /// </summary>
        public DodajEdytujUzytkownika(List<GrupaNode> grupy, UzytkownikNode uzytkownikNode, GrupaNode grupaNode)
        {
            uzytkownik = uzytkownikNode;
            Name = "DodajEdytujUzytkownika";
            Text = uzytkownik == null ? "Dodaj użytkownika" : "Edytuj użytkownika";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(320, 190);

            foreach (GrupaNode g in grupy) cbGrupa.Items.Add(g.Nazwa);
            if (grupaNode != null) cbGrupa.SelectedItem = grupaNode.Nazwa;
            cbGrupa.Enabled = uzytkownik == null;

            string[] etykiety = { "Imię:", "Nazwisko:", "Login:", "Hasło:", "Grupa:" };
            Control[] pola = { tbImie, tbNazwisko, tbLogin, tbHaslo, cbGrupa };
            for (int i = 0; i < pola.Length; i++)
            {
                Controls.Add(new Label() { Name = "l" + pola[i].Name.Substring(2), Text = etykiety[i], Location = new Point(12, 15 + i * 28), AutoSize = true });
                pola[i].Location = new Point(100, 12 + i * 28);
                pola[i].Width = 205;
                pola[i].TextChanged += UstalAktywnoscKontrolek;
                Controls.Add(pola[i]);
            }
            bDodaj.Text = uzytkownik == null ? "Dodaj" : "Zapisz";
            bDodaj.Location = new Point(124, 155);
            bDodaj.Click += bDodaj_Click;
            Button bAnuluj = new Button() { Name = "bAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(215, 155) };
            Controls.Add(bDodaj);
            Controls.Add(bAnuluj);
            CancelButton = bAnuluj;

            if (uzytkownik != null)
            {
                tbImie.Text = uzytkownik.Imie;
                tbNazwisko.Text = uzytkownik.Nazwisko;
                tbLogin.Text = uzytkownik.Login;
                tbHaslo.Text = uzytkownik.Haslo;
            }
            UstalAktywnoscKontrolek(null, EventArgs.Empty);
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
        }

        private void UstalAktywnoscKontrolek(object sender, EventArgs e)
        {
            bDodaj.Enabled = tbLogin.Text.Trim() != "" && cbGrupa.SelectedIndex != -1;
        }

        /// <summary>
        /// Sprawdza (zdarzeniem CzyMoznaDodacUzytkownika) czy login nie dublowuje już istniejącego. Jak nie, to zamyka okno
        /// </summary>
        private void bDodaj_Click(object sender, EventArgs e)
        {
            if (czyMoznaDodacUzytkownika == null || czyMoznaDodacUzytkownika(this, uzytkownik))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        public delegate bool CzyMoznaDodacUzytkownikaDelegate(DodajEdytujUzytkownika form, UzytkownikNode uzytkownik);
    }
}
