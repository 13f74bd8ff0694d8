using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Lib;
using MireMex.Kontrolki;
using MireMex.Managers;
using MireMex.Model.Serwery;
using MireMex.Model.Zrodla;
using Xunit;

namespace Tests.MireMex
{
	public class ZrodlaDanychTests
	{
		private static T Kontrolka<T>(Control okno, string nazwa) where T : Control => (T)okno.Controls.Find(nazwa, true).Single();

		[Fact]
		public void PrzyciskiZrodlaDzialajaTylkoDlaZaznaczonegoZrodla()
		{
			string plik = Sciezki.UserData + "Ixdavel\\Configuration.xml";
			string kopia = File.Exists(plik) ? File.ReadAllText(plik) : null;
			MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(new ZrodloKostek("KostkaTestowa", new SerwerKostekAnalysisServices("KostkaTestowa", "127.0.0.1",
				new global::Serwery.SerwerKostekAnalysisServicesAutoryzacja(global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaWidows, null, null)), "Hurtownia", "Sprzedaz"));
			var okno = new Form();
			try
			{
				var zrodla = new szKonfiguratorZrodlaDanych();
				okno.Controls.Add(zrodla);
				zrodla.Init();
				okno.Show();
				var eksport = Kontrolka<Button>(okno, "bEksportujDoWeb");
				var drzewo = Kontrolka<TreeViewAdv>(okno, "tvKonfiguracja");
				Assert.False(eksport.Enabled);

				drzewo.SelectedNode = ((TreeModel)drzewo.Model).Nodes[0].Nodes.Single(n => n.Text == "KostkaTestowa").AdvNode;
				Assert.True(eksport.Enabled);

				var timer = new Timer { Interval = 300 };
				timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.DialogResult = DialogResult.Yes; };
				timer.Start();
				Kontrolka<Button>(okno, "bKonfiguracja_KostkaOLAP_Usun").PerformClick();
				timer.Dispose();
				Assert.Null(MenadzerKonfiguracji.Instance.PobierzLokalneZrodlo("KostkaTestowa"));
				Assert.False(eksport.Enabled);
				Assert.False(Kontrolka<Panel>(okno, "ZestawPrzyciskow_SerwerOLAP").Visible);
			}
			finally
			{
				okno.Dispose();
				if (kopia == null) File.Delete(plik); else File.WriteAllText(plik, kopia);
				MenadzerKonfiguracji.Refresh();
			}
		}

		[Fact]
		public void EksportKostkiDoWebNieZapisujeHasla()
		{
			string plik = Sciezki.UserData + "Ixdavel\\Configuration.xml";
			string kopia = File.Exists(plik) ? File.ReadAllText(plik) : null;
			MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(new ZrodloKostek("KostkaHaslo", new SerwerKostekAnalysisServices("KostkaHaslo", "127.0.0.1",
				new global::Serwery.SerwerKostekAnalysisServicesAutoryzacja(global::Serwery.TypAutoryzacjiOLAP.taInnyUzytkownik, "jan", "Tajne123")), "Hurtownia", "Sprzedaz"));
			var okno = new Form();
			try
			{
				var zrodla = new szKonfiguratorZrodlaDanych();
				okno.Controls.Add(zrodla);
				zrodla.Init();
				okno.Show();
				var drzewo = Kontrolka<TreeViewAdv>(okno, "tvKonfiguracja");
				drzewo.SelectedNode = ((TreeModel)drzewo.Model).Nodes[0].Nodes.Single(n => n.Text == "KostkaHaslo").AdvNode;
				var timer = new Timer { Interval = 300 };
				timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) { var zapisz = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save"); if (zapisz != null) zapisz.PerformClick(); else f.DialogResult = DialogResult.OK; } };
				timer.Start();
				Kontrolka<Button>(okno, "bEksportujDoWeb").PerformClick();
				timer.Dispose();
				string strona = File.ReadAllText("KostkaHaslo.html");
				Assert.Contains("User Id=jan", strona);
				Assert.DoesNotContain("Tajne123", strona);
			}
			finally
			{
				okno.Dispose();
				File.Delete("KostkaHaslo.html");
				if (kopia == null) File.Delete(plik); else File.WriteAllText(plik, kopia);
				MenadzerKonfiguracji.Refresh();
			}
		}

		[Fact]
		public void ZmianaNazwySerweraDanychPrzenosiKluczIDomyslny()
		{
			string plik = Sciezki.UserData + "Ixdavel\\Configuration.xml";
			string kopia = File.Exists(plik) ? File.ReadAllText(plik) : null;
			var licencja = global::Licencja.MenadzerLicencji.Instance.Licencja;
			global::Licencja.MenadzerLicencji.Instance.Licencja = new global::Licencja.Licencja(true, global::Licencja.Rodzaj.XAE, "Enterprise", "Firma", "", System.DateTime.MinValue);
			var serwer = new SerwerDanychMsSQL("Baza", "srv01", new global::Serwery.SerwerDanychMsSQLAutoryzacja(global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows, null, null));
			MenadzerKonfiguracji.Instance.ListaSerwerowDanych["baza"] = serwer;
			MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych = "baza";
			var okno = new Form();
			try
			{
				var serwery = new szKonfiguratorSerwerySwiatowZmiennych();
				okno.Controls.Add(serwery);
				serwery.Init();
				okno.Show();
				var drzewo = Kontrolka<TreeViewAdv>(okno, "tvSerweryDanych");
				drzewo.SelectedNode = ((TreeModel)drzewo.Model).Nodes[0].Nodes.Single(n => n.Text == "Baza").AdvNode;

				// Okno edycji: nowa nazwa i zatwierdzenie (serwera nie ma, więc bez próby połączenia).
				var timer = new Timer { Interval = 300 };
				timer.Tick += (s, e) =>
				{
					var dialog = Application.OpenForms.OfType<DodajEdytujSerwerDanych>().SingleOrDefault();
					if (dialog == null) return;
					Kontrolka<TextBox>(dialog, "tbNazwaSerweraSQL").Text = "Hurtownia";
					dialog.DialogResult = DialogResult.OK;
				};
				timer.Start();
				Kontrolka<Button>(okno, "bEdytuj").PerformClick();
				timer.Dispose();

				Assert.Same(serwer, MenadzerKonfiguracji.Instance.ListaSerwerowDanych["hurtownia"]);
				Assert.False(MenadzerKonfiguracji.Instance.ListaSerwerowDanych.ContainsKey("baza"));
				Assert.Equal("hurtownia", MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych);
			}
			finally
			{
				okno.Dispose();
				global::Licencja.MenadzerLicencji.Instance.Licencja = licencja;
				if (kopia == null) File.Delete(plik); else File.WriteAllText(plik, kopia);
				MenadzerKonfiguracji.Refresh();
			}
		}

		[Fact]
		public void EdycjaZrodlaDanychPrzenosiNowyKatalog()
		{
			var serwer = new SerwerDanychMsSQL("sql", "srv01", new global::Serwery.SerwerDanychMsSQLAutoryzacja(global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows, null, null));
			var zrodlo = new ZrodloDanych("FK", serwer, "fin", "obroty");
			var edytowane = new ZrodloDanych("FK", serwer, "fin2024", "obroty");
			zrodlo.Aktualizuj(edytowane);
			Assert.Equal("fin2024", zrodlo.Katalog);
			Assert.True(zrodlo.Porownaj(edytowane));
		}
	}
}
