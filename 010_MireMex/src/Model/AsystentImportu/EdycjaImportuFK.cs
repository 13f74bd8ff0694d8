using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Lib;
using MireMex.Managers;
using MireMex.Model.AsystentImportu.ProjektImportu;
using MireMex.Model.Zrodla;

namespace MireMex.Model.AsystentImportu
{
    /// <summary>
    /// Okno dodania/edycji schematu importu FK: nazwa, typ importu, źródła obrotów i transakcji
    /// (z listy źródeł konfiguracji) oraz projekt importu wczytany z pliku XML.
    /// </summary>
    public class EdycjaImportuFK : Form
    {
        private readonly TextBox tbNazwa = new TextBox() { Name = "tbNazwa" };
        private readonly ComboBox cbTypImportu = new ComboBox() { Name = "cbTypImportu", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbZrodloObroty = new ComboBox() { Name = "cbZrodloObroty", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbZrodloTransakcje = new ComboBox() { Name = "cbZrodloTransakcje", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox tbProjektImportu = new TextBox() { Name = "tbProjektImportu", ReadOnly = true };
        private readonly Button bWczytajProjekt = new Button() { Name = "bWczytajProjekt", Text = "Wczytaj..." };
        private readonly Button bOK = new Button() { Name = "bOK", Text = "OK" };
        private ProjektImportuFK projektImportu;

        /// <summary>
        /// Schemat zbudowany z wartości okna (nowy obiekt przy każdym odczycie)
        /// </summary>
        public ImportFK ImportFK
        {
            get
            {
                TypImportuFK typ = (TypImportuFK)cbTypImportu.SelectedIndex;
                bool zrodla = typ != TypImportuFK.ImportDanychFK;
                return new ImportFK(tbNazwa.Text, typ, zrodla ? cbZrodloObroty.SelectedItem as IZrodlo : null,
                    zrodla ? cbZrodloTransakcje.SelectedItem as IZrodlo : null, typ != TypImportuFK.PowiazanieObrotowITransakcji ? projektImportu : null);
            }
        }

        public EdycjaImportuFK()
        {
            Name = "EdycjaImportuFK";
            Text = "Schemat importu FK";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(420, 200);
            // The items follow the order of TypImportuFK, whose values are 0..2.
            cbTypImportu.Items.AddRange(new object[] { "Import danych FK", "Powiązanie obrotów i transakcji", "Import danych FK oraz powiązanie obrotów i transakcji" });
            cbTypImportu.SelectedIndex = 0;
            cbZrodloObroty.Items.Add("");
            cbZrodloTransakcje.Items.Add("");
            foreach (IZrodlo zrodlo in MenadzerKonfiguracji.Instance.ListaZrodel2.Values)
            {
                cbZrodloObroty.Items.Add(zrodlo);
                cbZrodloTransakcje.Items.Add(zrodlo);
            }
            cbZrodloObroty.SelectedIndex = cbZrodloTransakcje.SelectedIndex = 0;

            string[] etykiety = { "Nazwa:", "Typ importu:", "Źródło obrotów:", "Źródło transakcji:", "Projekt importu:" };
            Control[] pola = { tbNazwa, cbTypImportu, cbZrodloObroty, cbZrodloTransakcje, tbProjektImportu };
            for (int i = 0; i < pola.Length; i++)
            {
                Controls.Add(new Label() { Name = "l" + pola[i].Name.Substring(2), Text = etykiety[i], Location = new Point(12, 15 + i * 28), AutoSize = true });
                pola[i].SetBounds(120, 12 + i * 28, i == 4 ? 200 : 288, 21);
                Controls.Add(pola[i]);
            }
            bWczytajProjekt.SetBounds(326, 123, 82, 23);
            bWczytajProjekt.Click += bWczytajProjekt_Click;
            bOK.SetBounds(222, 164, 90, 26);
            bOK.Click += bOK_Click;
            Button bAnuluj = new Button() { Name = "bAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            bAnuluj.SetBounds(318, 164, 90, 26);
            Controls.AddRange(new Control[] { bWczytajProjekt, bOK, bAnuluj });
            CancelButton = bAnuluj;
            cbTypImportu.SelectedIndexChanged += UstalAktywnoscKontrolek;
            UstalAktywnoscKontrolek(null, EventArgs.Empty);
            MenadzerJezykow.Instance.ApplyForForm(this);
        }

        public EdycjaImportuFK(ImportFK importFK) : this()
        {
            tbNazwa.Text = importFK.Nazwa;
            cbTypImportu.SelectedIndex = (int)importFK.TypImportu;
            foreach (IZrodlo zrodlo in new IZrodlo[] { importFK.ZrodloObroty, importFK.ZrodloTransakcje })
                if (zrodlo != null && !cbZrodloObroty.Items.Contains(zrodlo))
                {
                    cbZrodloObroty.Items.Add(zrodlo);
                    cbZrodloTransakcje.Items.Add(zrodlo);
                }
            if (importFK.ZrodloObroty != null) cbZrodloObroty.SelectedItem = importFK.ZrodloObroty;
            if (importFK.ZrodloTransakcje != null) cbZrodloTransakcje.SelectedItem = importFK.ZrodloTransakcje;
            projektImportu = importFK.ProjektImportu;
            tbProjektImportu.Text = projektImportu != null ? "(wczytany)" : "";
        }

        private void UstalAktywnoscKontrolek(object sender, EventArgs e)
        {
            TypImportuFK typ = (TypImportuFK)cbTypImportu.SelectedIndex;
            cbZrodloObroty.Enabled = cbZrodloTransakcje.Enabled = typ != TypImportuFK.ImportDanychFK;
            tbProjektImportu.Enabled = bWczytajProjekt.Enabled = typ != TypImportuFK.PowiazanieObrotowITransakcji;
        }

        private void bWczytajProjekt_Click(object sender, EventArgs e)
        {
            OpenFileDialog przegladanie = new OpenFileDialog();
            przegladanie.Filter = "XML (*.xml)|*.xml";
            if (przegladanie.ShowDialog() != DialogResult.OK) return;
            try
            {
                projektImportu = ProjektImportuFK.Deserialize(File.ReadAllText(przegladanie.FileName));
                tbProjektImportu.Text = przegladanie.FileName;
            }
            catch (Exception ex)
            {
                Komunikaty.ShowError("Nie udało się wczytać projektu importu", ex);
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            ImportFK ifk = ImportFK;
            // Each part the chosen type needs must be present.
            if (ifk.Nazwa.Trim() == "" || (ifk.TypImportu != TypImportuFK.ImportDanychFK && (ifk.ZrodloObroty == null || ifk.ZrodloTransakcje == null))
                || (ifk.TypImportu != TypImportuFK.PowiazanieObrotowITransakcji && ifk.ProjektImportu == null))
            {
                Komunikaty.ShowWarning("Proszę podać nazwę schematu oraz elementy wymagane przez typ importu");
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
