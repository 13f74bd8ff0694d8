using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using AkcjeKonsolidacji;
using AkcjeKonsolidacji.Akcje;
using Lib.Serializer;

namespace SolsaVia.Formularze
{
    /// <summary>
    /// Kreator skryptu konsolidacji: kroki skryptu (każdy z okna IEdytorAkcji), harmonogram zadania
    /// i zapis skryptu do pliku .xks.
    /// </summary>
    public class UruchomKreator : Form
    {
        /// <summary>
        /// Rodzaje kroków, które mają okno edycji; tylko te można dodać.
        /// </summary>
        private static readonly Dictionary<ActionType, Func<IEdytorAkcji>> Edytory = new Dictionary<ActionType, Func<IEdytorAkcji>>
            {
                { ActionType.PobierzDaneDoSkoroszytu, () => new EdytorAkcjiPobierzDaneDoSkoroszytu() },
                { ActionType.PrzeliczanieIteracyjne, () => new EdytorAkcjiPrzeliczanieIteracyjne() },
                { ActionType.PrzeliczKostkiXelfinowe, () => new EdytorAkcjiPrzeliczKostkiXelfinowe() }
            };

        private readonly Starting _starting;
        private readonly IxdavelZadanie _zadanie = new IxdavelZadanie(string.Empty);

        private readonly Panel pnlAkcje = new Panel { Location = new Point(0, 0), Size = new Size(600, 370) };
        private readonly ComboBox cbTypAkcji = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 250 };
        private readonly Button btDodaj = new Button { Text = "Dodaj", Location = new Point(270, 11) };
        private readonly Button btEdytuj = new Button { Text = "Edytuj", Location = new Point(350, 11) };
        private readonly Button btUsun = new Button { Text = "Usuń", Location = new Point(430, 11) };
        private readonly System.Windows.Forms.ListBox lbAkcje = new System.Windows.Forms.ListBox { DrawMode = DrawMode.OwnerDrawVariable, IntegralHeight = false, Location = new Point(12, 42), Size = new Size(576, 320) };

        private readonly Panel pnlHarmonogram = new Panel { Location = new Point(0, 0), Size = new Size(600, 370), Visible = false };
        private readonly TextBox tbNazwa = new TextBox { Location = new Point(110, 12), Width = 478 };
        private readonly ComboBox cbTypTriggera = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 42), Width = 120 };
        private readonly DateTimePicker dtpCzas = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm", Location = new Point(140, 42), Width = 140 };
        private readonly NumericUpDown nudOdstep = new NumericUpDown { Minimum = 1, Maximum = 99, Location = new Point(315, 42), Width = 50 };
        private readonly Button btDodajTrigger = new Button { Text = "Dodaj trigger", Location = new Point(375, 41), Width = 100 };
        private readonly Button btUsunTrigger = new Button { Text = "Usuń trigger", Location = new Point(488, 41), Width = 100 };
        private readonly DataGridView dgvTriggery = new DataGridView { ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Location = new Point(12, 72), Size = new Size(576, 170) };
        private readonly TextBox tbZadanie = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Location = new Point(12, 250), Size = new Size(576, 112) };

        private readonly Label lbSerwer = new Label { AutoSize = true, Location = new Point(12, 385) };
        private readonly Button btWstecz = new Button { Text = "<< Wstecz", Location = new Point(340, 380) };
        private readonly Button btDalej = new Button { Text = "Dalej >>", Location = new Point(425, 380) };
        private readonly Button btAnuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(510, 380) };

        public UruchomKreator(object excel, Starting starting)
        {
            _starting = starting;
            MenadzerSkoroszytu.Menadzer.RejestrujObiektExcela(excel);

            Text = "SolsaVia - kreator skryptu konsolidacji";
            ClientSize = new Size(600, 415);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            CancelButton = btAnuluj;
            pnlAkcje.Controls.AddRange(new Control[] { cbTypAkcji, btDodaj, btEdytuj, btUsun, lbAkcje });
            pnlHarmonogram.Controls.AddRange(new Control[] { new Label { Text = "Nazwa zadania", Location = new Point(12, 15) }, tbNazwa, cbTypTriggera, dtpCzas,
                new Label { Text = "co", AutoSize = true, Location = new Point(292, 45) }, nudOdstep, btDodajTrigger, btUsunTrigger, dgvTriggery, tbZadanie });
            Controls.AddRange(new Control[] { pnlAkcje, pnlHarmonogram, lbSerwer, btWstecz, btDalej, btAnuluj });

            cbTypAkcji.DataSource = TypAkcjiSlownie.DataSource.Where(t => Edytory.ContainsKey(t.Kind)).ToArray();
            cbTypTriggera.DataSource = Enum.GetValues(typeof(TypTriggera));
            lbAkcje.MeasureItem += (s, e) => ((Akcja)lbAkcje.Items[e.Index]).Measure(e, lbAkcje.Font, lbAkcje.ClientSize.Width);
            lbAkcje.DrawItem += (s, e) => { if (e.Index >= 0) ((Akcja)lbAkcje.Items[e.Index]).Draw(e, lbAkcje.ClientSize.Width); };
            lbAkcje.SelectedIndexChanged += (s, e) => UstalAktywnoscKontrolek();
            lbAkcje.DoubleClick += btEdytuj_Click;
            btDodaj.Click += btDodaj_Click;
            btEdytuj.Click += btEdytuj_Click;
            btUsun.Click += (s, e) => { lbAkcje.Items.RemoveAt(lbAkcje.SelectedIndex); UstalAktywnoscKontrolek(); };
            tbNazwa.TextChanged += (s, e) => { _zadanie.Nazwa = tbNazwa.Text; PokazZadanie(); };
            btDodajTrigger.Click += btDodajTrigger_Click;
            btUsunTrigger.Click += btUsunTrigger_Click;
            btWstecz.Click += (s, e) => UstalStrone(false);
            btDalej.Click += btDalej_Click;
            btAnuluj.Click += (s, e) => Close();
            Shown += (s, e) => { if (_starting != null) _starting.Close(); };

            lbSerwer.Text = SolsaViaWS.Ping() ? "Połączono z serwerem konsolidacji" : "Brak połączenia z serwerem konsolidacji";
            PokazZadanie();
            UstalStrone(false);
        }

        private void UstalStrone(bool harmonogram)
        {
            pnlAkcje.Visible = !harmonogram;
            pnlHarmonogram.Visible = harmonogram;
            btDalej.Text = harmonogram ? "Zakończ" : "Dalej >>";
            UstalAktywnoscKontrolek();
        }

        /// <summary>
        /// Dalej wymaga przynajmniej jednego kroku; Edytuj i Usuń - zaznaczonego kroku.
        /// </summary>
        private void UstalAktywnoscKontrolek()
        {
            btEdytuj.Enabled = btUsun.Enabled = lbAkcje.SelectedIndex >= 0;
            btWstecz.Enabled = pnlHarmonogram.Visible;
            btDalej.Enabled = lbAkcje.Items.Count > 0;
            btUsunTrigger.Enabled = dgvTriggery.CurrentRow != null;
        }

        private void btDodaj_Click(object sender, EventArgs e)
        {
            IEdytorAkcji edytor = Edytory[((TypAkcjiSlownie)cbTypAkcji.SelectedItem).Kind]();
            if (edytor.Pokaz() == DialogResult.OK)
                lbAkcje.SelectedIndex = lbAkcje.Items.Add(edytor.Akcja);
            UstalAktywnoscKontrolek();
        }

        private void btEdytuj_Click(object sender, EventArgs e)
        {
            int i = lbAkcje.SelectedIndex;
            if (i < 0) return;
            IEdytorAkcji edytor = lbAkcje.Items[i] switch
                {
                    AkcjaPobierzDaneDoSkoroszytu a => new EdytorAkcjiPobierzDaneDoSkoroszytu(a),
                    AkcjaPrzeliczanieIteracyjne a => new EdytorAkcjiPrzeliczanieIteracyjne(a),
                    AkcjaPrzeliczKostkiXelfinowe a => new EdytorAkcjiPrzeliczKostkiXelfinowe(a),
                    _ => null
                };
            if (edytor == null || edytor.Pokaz() != DialogResult.OK) return;
            // Wstawiony ponownie, aby lista zmierzyła jego nową wysokość.
            lbAkcje.Items.RemoveAt(i);
            lbAkcje.Items.Insert(i, edytor.Akcja);
            lbAkcje.SelectedIndex = i;
        }

        /// <summary>
        /// Atrybuty triggera według jego typu, tak jak czyta je IxdavelTrigger.Opis.
        /// </summary>
        private void btDodajTrigger_Click(object sender, EventArgs e)
        {
            var typ = (TypTriggera)cbTypTriggera.SelectedItem;
            var co = new List<string> { nudOdstep.Value.ToString(CultureInfo.InvariantCulture) };
            var atrybuty = new Dictionary<string, List<string>>();
            switch (typ)
            {
                case TypTriggera.Codzienny:
                    atrybuty["Dni"] = co;
                    break;
                case TypTriggera.Cotygodniowy:
                    atrybuty["DniTygodnia"] = new List<string> { dtpCzas.Value.ToString("dddd") };
                    atrybuty["Tygodni"] = co;
                    break;
                case TypTriggera.Comiesieczny:
                    atrybuty["DniMiesiaca"] = new List<string> { dtpCzas.Value.Day.ToString(CultureInfo.InvariantCulture) };
                    atrybuty["Miesiace"] = CultureInfo.CurrentCulture.DateTimeFormat.MonthNames.Where(m => m != "").ToList();
                    break;
            }
            _zadanie.DodajTrigger(typ, dtpCzas.Value, StanTriggera.Aktywny, atrybuty);
            PokazZadanie();
        }

        private void btUsunTrigger_Click(object sender, EventArgs e)
        {
            _zadanie.UsunTrigger(int.Parse(((OpisTriggera)dgvTriggery.CurrentRow.DataBoundItem).Id));
            PokazZadanie();
        }

        private void PokazZadanie()
        {
            dgvTriggery.DataSource = _zadanie.OpisTriggerow;
            tbZadanie.Text = _zadanie.Zadanie;
            UstalAktywnoscKontrolek();
        }

        private void btDalej_Click(object sender, EventArgs e)
        {
            if (!pnlHarmonogram.Visible)
            {
                UstalStrone(true);
                return;
            }
            var sfd = new SaveFileDialog { Filter = @"Skrypt konsolidacji|*.xks", RestoreDirectory = true };
            if (sfd.ShowDialog() != DialogResult.OK) return;
            UtworzSkrypt(lbAkcje.Items.Cast<Akcja>(), _zadanie).Save(sfd.FileName);
            Close();
        }

        /// <summary>
        /// Skrypt w układzie, który czyta dodatek: jedyny węzeł główny "konsolidacja" (bez deklaracji
        /// XML), w nim węzeł "akcja" na każdy krok, a za nimi zadanie harmonogramu.
        /// </summary>
        public static XmlSerializer UtworzSkrypt(IEnumerable<Akcja> akcje, IxdavelZadanie zadanie)
        {
            var doc = new XmlSerializer();
            XmlNode skrypt = doc.CreateNode(null, "konsolidacja");
            foreach (Akcja akcja in akcje)
                akcja.Serialize(doc, doc.CreateNode(skrypt, "akcja"));
            XmlDocumentFragment harmonogram = doc.CreateDocumentFragment();
            harmonogram.InnerXml = zadanie.Zadanie;
            skrypt.AppendChild(harmonogram);
            return doc;
        }
    }
}
