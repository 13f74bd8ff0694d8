using System;
using System.Drawing;
using System.Windows.Forms;
using Lib;
using MireMex.Managers;

namespace MireMex.Kontrolki
{
	/// <summary>
	/// Konfigurator ustawień zaawansowanych (Consts.Zaawansowane_*).
	/// </summary>
	public class szKonfiguratorZaawansowane : UserControl, IKonfigurator
	{
		private CheckBox cbIgnorujNiepoprawneObiektyWymiarow;
		private CheckBox cbPokazujIkoneELEMENT;
		private CheckBox cbIgnorujNieistniejaceKonta;
		private CheckBox cbDomyslnieStosujGwiazdkeSQL;
		private CheckBox cbDomyslnieUsuwajKropkiOLAP;
		private CheckBox cbDomyslnieUsuwajKropkiSQL;
		private CheckBox cbZapisujZapytaniaDoPliku;
		private TextBox tbNazwaPliku;
		private ComboBox cbInformacjaOBledzie;

		public szKonfiguratorZaawansowane()
		{
			int y = 8;
			cbIgnorujNiepoprawneObiektyWymiarow = Dodaj("cbIgnorujNiepoprawneObiektyWymiarow", "Ignoruj niepoprawne obiekty wymiarów", ref y);
			cbPokazujIkoneELEMENT = Dodaj("cbPokazujIkoneELEMENT", "Pokazuj ikonę funkcji ELEMENT", ref y);
			cbIgnorujNieistniejaceKonta = Dodaj("cbIgnorujNieistniejaceKonta", "Ignoruj nieistniejące konta", ref y);
			cbDomyslnieStosujGwiazdkeSQL = Dodaj("cbDomyslnieStosujGwiazdkeSQL", "Domyślnie stosuj gwiazdkę (SQL)", ref y);
			cbDomyslnieUsuwajKropkiOLAP = Dodaj("cbDomyslnieUsuwajKropkiOLAP", "Domyślnie usuwaj kropki (OLAP)", ref y);
			cbDomyslnieUsuwajKropkiSQL = Dodaj("cbDomyslnieUsuwajKropkiSQL", "Domyślnie usuwaj kropki (SQL)", ref y);
			cbZapisujZapytaniaDoPliku = Dodaj("cbZapisujZapytaniaDoPliku", "Zapisuj zapytania do pliku:", ref y);
			tbNazwaPliku = new TextBox { Name = "tbNazwaPliku", Location = new Point(28, y), Size = new Size(400, 20) };
			cbZapisujZapytaniaDoPliku.CheckedChanged += delegate { tbNazwaPliku.Enabled = cbZapisujZapytaniaDoPliku.Checked; };
			Label lInformacjaOBledzie = new Label { Name = "lInformacjaOBledzie", Text = "Informacja o błędzie w komórce:", Location = new Point(8, y + 32), AutoSize = true };
			cbInformacjaOBledzie = new ComboBox { Name = "cbInformacjaOBledzie", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(220, y + 29), Size = new Size(208, 21) };
			cbInformacjaOBledzie.Items.AddRange(new object[] { ConstsClass.RodzajInformacjiOBledzie.OpisBledu, ConstsClass.RodzajInformacjiOBledzie.Zero, ConstsClass.RodzajInformacjiOBledzie.Arg });
			Controls.AddRange(new Control[] { tbNazwaPliku, lInformacjaOBledzie, cbInformacjaOBledzie });
			MenadzerJezykow.Instance.ApplyForControl(this);
		}

		private CheckBox Dodaj(string nazwa, string tekst, ref int y)
		{
			CheckBox cb = new CheckBox { Name = nazwa, Text = tekst, Location = new Point(8, y), AutoSize = true };
			Controls.Add(cb);
			y += 26;
			return cb;
		}

		public void Init()
		{
			ConstsClass c = MenadzerKonfiguracji.Instance.Consts;
			cbIgnorujNiepoprawneObiektyWymiarow.Checked = c.Zaawansowane_ignorujNiepoprawneObiektyWymiarow;
			cbPokazujIkoneELEMENT.Checked = c.Zaawansowane_pokazujIkoneELEMENT;
			cbIgnorujNieistniejaceKonta.Checked = c.Zaawansowane_ignorujNieistniejaceKonta;
			cbDomyslnieStosujGwiazdkeSQL.Checked = c.Zaawansowane_domyslnieStosujGwiazdkeSQL;
			cbDomyslnieUsuwajKropkiOLAP.Checked = c.Zaawansowane_domyslnieUsuwajKropkiOLAP;
			cbDomyslnieUsuwajKropkiSQL.Checked = c.Zaawansowane_domyslnieUsuwajKropkiSQL;
			cbZapisujZapytaniaDoPliku.Checked = c.Zaawansowane_zapisujZapytaniaDoPliku;
			tbNazwaPliku.Text = c.Zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku;
			tbNazwaPliku.Enabled = cbZapisujZapytaniaDoPliku.Checked;
			cbInformacjaOBledzie.SelectedItem = c.Zaawansowane_informacjaOBledzie;
		}

		public void Zapisz()
		{
			ConstsClass c = MenadzerKonfiguracji.Instance.Consts;
			c.Zaawansowane_ignorujNiepoprawneObiektyWymiarow = cbIgnorujNiepoprawneObiektyWymiarow.Checked;
			c.Zaawansowane_pokazujIkoneELEMENT = cbPokazujIkoneELEMENT.Checked;
			c.Zaawansowane_ignorujNieistniejaceKonta = cbIgnorujNieistniejaceKonta.Checked;
			c.Zaawansowane_domyslnieStosujGwiazdkeSQL = cbDomyslnieStosujGwiazdkeSQL.Checked;
			c.Zaawansowane_domyslnieUsuwajKropkiOLAP = cbDomyslnieUsuwajKropkiOLAP.Checked;
			c.Zaawansowane_domyslnieUsuwajKropkiSQL = cbDomyslnieUsuwajKropkiSQL.Checked;
			c.Zaawansowane_zapisujZapytaniaDoPliku = cbZapisujZapytaniaDoPliku.Checked;
			c.Zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku = tbNazwaPliku.Text.Trim();
			if (cbInformacjaOBledzie.SelectedItem != null)
				c.Zaawansowane_informacjaOBledzie = (ConstsClass.RodzajInformacjiOBledzie)cbInformacjaOBledzie.SelectedItem;
		}
	}
}
