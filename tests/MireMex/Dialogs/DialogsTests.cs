using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Lib;
using Lib.Serializer;
using MireMex.Dialogs;
using MireMex.Managers;
using MireMex.Plugins;
using Xunit;
using R = global::Lib.Reflection;

namespace Tests.MireMex
{
	/// <summary>Wtyczka instalowana przez test w katalogu Wtyczki.</summary>
	public class TestowaWtyczka : Wtyczka
	{
		public override string NazwaWtyczki => "Testowa";
		public override List<WtyczkaAkcja> ListaAkcji => new List<WtyczkaAkcja>();
		public override List<WtyczkaProcesETL> ListaProcesowETL => new List<WtyczkaProcesETL>();
		public override void WykonajAkcje(string idAkcji) { }
		public override void RibbonAction(string controlName) { }
		public override bool DostepnaDoKonsolidacji => false;
		public override XmlNode UtworzKonsolidacje(WtyczkaProcesETL procesETL) => null;
		public override void WykonajKonsolidacje(XmlSerializer doc, XmlNode skrypt) { }
		public override XmlNode EdytujKonsolidacje(XmlSerializer doc, XmlNode skrypt) => null;
	}

	public class DialogsTests
	{
		private const BindingFlags Statyczne = BindingFlags.NonPublic | BindingFlags.Static;

		private static T Kontrolka<T>(Control okno, string nazwa) where T : Control => (T)okno.Controls.Find(nazwa, true).Single();

		[Fact]
		public void ZapisDanychPrzyjmujeBiezacaWersjeDziesietnaZLiczbyCalkowitejIZapisujeJaWDziesiatych()
		{
			var model = new global::MireMex.Model.Model(7, int.MinValue, "Sprzedaz", "", false)
			{
				SerwerDanych = new Tests.MireMex.Model.SerwerTestowy { Skalar = 20 }, PosiadaWersjonowanieMiar = true,
				RodzajWersjonowaniaMiar = global::MireMex.Model.RodzajWersjonowaniaMiar.WersjonowanieGlobalne,
				RodzajNumerowaniaWersjonowaniaMiar = global::MireMex.Model.RodzajNumerowaniaWersjonowaniaMiar.LiczbyZCzesciaDziesietna
			};
			var drzewo = new List<global::MireMex.Model.Struktura.Wymiary.AtrybutWymiaruNode> { new global::MireMex.Model.Struktura.Wymiary.AtrybutWymiaruNode(model,
				new global::MireMex.Model.AtrybutWymiaru(model, null, "wersja", global::MireMex.Model.Struktura.TypWartosci.twLiczba, false, false)) };
			var wartosci = new Dictionary<string, object> { { "wersja", 2.0 } };
			var wynik = new ZapisywanieDanych.WynikZapisywaniaDanych(null);

			Assert.True(ZapisywanieDanych.SprawdzPoprawnoscMapowaniaWymiarow(wynik, null, null, model, drzewo, wartosci));
			Assert.Equal(20, wartosci["wersja"]);
		}

		[Fact]
		public void FiltrBrideDexMapujeWierszArkuszaNaKolumnyImportuFK()
		{
			var kultura = System.Threading.Thread.CurrentThread.CurrentCulture;
			var excel = new global::Excel.Application();
			var wb = R.InvokeMethod(excel.Workbooks, "Add");
			R.SetProperty(R.GetProperty(R.GetProperty(excel, "ActiveSheet"), "Range", "A1", "I3"), "Value", new object[,] {
				{ "Konto", "KR", "Nazwa KR", "RO", "Nazwa RO", "x", "y", "Saldo W", "Saldo PLN" },
				{ null, null, null, null, null, null, null, null, null },
				{ "201-01-5", "KR1", "Rozrachunki", "R7", "Rodzaj 7", "x", "y", 150.5, 100.0 } });
			string plik = Path.Combine(Path.GetTempPath(), "Saldo BrideDex 05 2023.xls");
			R.InvokeMethod(wb, "SaveAs", plik);
			R.InvokeMethod(wb, "Close");
			typeof(global::MireMex.ModulStartowy).GetField("_connector", Statyczne).SetValue(null, new global::ExcelConnector.ExcelConnector(global::ExcelConnector.RCNames.Pl_WK, excel));
			System.Threading.Thread.CurrentThread.CurrentCulture = kultura;

			var filtr = new Filtr_BrideDex.Filtr();
			Assert.True(filtr.Open(plik, false));
			Assert.True(filtr.ReadNextRecord());
			Assert.Equal(new[] { "201.01.5", null, "KR1", "Rozrachunki", null, null, "R7", "Rodzaj 7", 150.5.ToString(), 100.0.ToString(), "50.5", "2023", "05" },
				Enumerable.Range(0, 13).Select(i => filtr[i]));
			Assert.False(filtr.ReadNextRecord());
			filtr.Close();
			File.Delete(plik);
		}

		private static void Zainstaluj(string katalog, string nazwa, string plikDll, string klasa)
		{
			string kat = Path.Combine(katalog, nazwa);
			Directory.CreateDirectory(kat);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, plikDll), Path.Combine(kat, plikDll), true);
			File.WriteAllText(Path.Combine(kat, "wtyczka.config"), "<wtyczka><plikDll>" + plikDll + "</plikDll><klasa>" + klasa + "</klasa></wtyczka>");
		}

		[Fact]
		public void RejestrZnajdujeWtyczkeIFiltrZKataloguZWtyczkaConfig()
		{
			string katalog = Path.Combine(Path.GetTempPath(), "MireMexWtyczki" + Guid.NewGuid().ToString("N"));
			Zainstaluj(katalog, "Testowa", "Tests.dll", typeof(TestowaWtyczka).FullName);
			Zainstaluj(katalog, "BrideDex", "FiltrBrideDex.dll", "filtr_bridedex.FILTR");
			var pole = typeof(MenadzerWtyczek).GetField("katalogWtyczek", Statyczne);
			object poprzedni = pole.GetValue(null);
			Action wyczysc = () =>
			{
				typeof(MenadzerWtyczek).GetField("instance", Statyczne).SetValue(null, null);
				typeof(global::MireMex.Plugins.MenadzerFiltrow).GetField("instance", Statyczne).SetValue(null, null);
			};
			pole.SetValue(null, katalog + "\\");
			wyczysc();
			try
			{
				Assert.Equal(2, MenadzerWtyczek.Instance.PobierzWszystkie().Count);
				Assert.IsType<TestowaWtyczka>(MenadzerWtyczek.Instance.Pobierz("TESTOWA").Instance);
				Assert.Null(MenadzerWtyczek.Instance.Pobierz("BrideDex"));
				Assert.Equal("Filtr_BrideDex.Filtr", global::MireMex.Plugins.MenadzerFiltrow.Instance.Pobierz("bridedex").Instance.GetType().FullName);
				Assert.Null(global::MireMex.Plugins.MenadzerFiltrow.Instance.Pobierz("Testowa"));
			}
			finally
			{
				pole.SetValue(null, poprzedni);
				wyczysc();
				Directory.Delete(katalog, true);
			}
		}

		[Fact]
		public void ZakladkiKonfiguracjiZapisujaUstawieniaIOdczytujaJePonownie()
		{
			string plik = Sciezki.UserData + "Ixdavel\\Configuration.xml";
			string kopia = File.Exists(plik) ? File.ReadAllText(plik) : null;
			try
			{
				MenadzerKonfiguracji.Instance.Consts.ProcesowanieKostekPokazKomunikatyWewnetrzne = true;
				var komunikaty = OknaModalne.Zamykaj(() =>
				{
					var okno = new Konfiguracja();
					okno.Show();
					Kontrolka<CheckBox>(okno, "cbIgnorujNieistniejaceKonta").Checked = true;
					Kontrolka<CheckBox>(okno, "cbZapisujZapytaniaDoPliku").Checked = true;
					Kontrolka<TextBox>(okno, "tbNazwaPliku").Text = " zapytania.txt ";
					Kontrolka<ComboBox>(okno, "cbInformacjaOBledzie").SelectedItem = ConstsClass.RodzajInformacjiOBledzie.Arg;
					Kontrolka<RadioButton>(okno, "rbPytaj").Checked = true;
					Kontrolka<Button>(okno, "bZamknij").PerformClick();
				});
				Assert.Empty(komunikaty);

				MenadzerKonfiguracji.Refresh();
				Assert.Equal(global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaZPytaniem, MenadzerKonfiguracji.Instance.WebServiceConfig.TypAutoryzacji);
				var ponownie = new Konfiguracja();
				Assert.True(Kontrolka<CheckBox>(ponownie, "cbIgnorujNieistniejaceKonta").Checked);
				Assert.Equal("zapytania.txt", Kontrolka<TextBox>(ponownie, "tbNazwaPliku").Text);
				Assert.Equal(ConstsClass.RodzajInformacjiOBledzie.Arg, Kontrolka<ComboBox>(ponownie, "cbInformacjaOBledzie").SelectedItem);
				Assert.True(Kontrolka<RadioButton>(ponownie, "rbPytaj").Checked);
				Assert.True(MenadzerKonfiguracji.Instance.Consts.ProcesowanieKostekPokazKomunikatyWewnetrzne);
				ponownie.Dispose();
			}
			finally
			{
				if (kopia == null) File.Delete(plik); else File.WriteAllText(plik, kopia);
				MenadzerKonfiguracji.Refresh();
			}
		}

		[Fact]
		public void EdycjaFiltruZachowujeWybraneWartosci()
		{
			var excel = new global::Excel.Application();
			var wb = R.InvokeMethod(excel.Workbooks, "Add");
			typeof(global::MireMex.ModulStartowy).GetField("_connector", Statyczne).SetValue(null, new global::ExcelConnector.ExcelConnector(global::ExcelConnector.RCNames.Pl_WK, excel));
			var zrodlo = new global::MireMex.Model.Zrodla.ZrodloKostek("Kostka", new global::MireMex.Model.Serwery.SerwerKostekAnalysisServices("olap", "olap01", new global::Serwery.SerwerKostekAnalysisServicesAutoryzacja(global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaWidows, null, null)), "fin", "Obroty");
			MenadzerDanychSkoroszytu.Instance.Odczytaj(wb).ListaZrodel["kostka"] = zrodlo;
			var h = new global::MireMex.BuforStruktury.Obiekty.Hierarchia("Rok", "[Czas].[Rok]");
			h.Poziomy.Add(new global::MireMex.BuforStruktury.Obiekty.Poziom("Rok") { NazwaUnikalna = "[Czas].[Rok].[Rok]" });
			var kostka = new global::MireMex.BuforStruktury.Obiekty.Kostka("Obroty");
			kostka.Wymiary.Add(h.Wymiar = new global::MireMex.BuforStruktury.Obiekty.Wymiar("czas") { Hierarchie = new List<global::MireMex.BuforStruktury.Obiekty.Hierarchia> { h }, Zaladowany = true });
			global::MireMex.BuforStruktury.BuforStruktury.Kostki["olap01~;~fin~;~obroty"] = kostka;
			try
			{
				var wartosci = new List<global::MireMex.BuforStruktury.Obiekty.Obiekt> { new global::MireMex.BuforStruktury.Obiekty.Obiekt("2020") };
				var okno = new DodajEdytujFiltr(new global::MireMex.Model.Filtr("F", zrodlo, "[Czas].[Rok]", "[Czas].[Rok].[Rok]", "", global::MireMex.Model.SposobWizualizacji.Plaski, wartosci, 1));
				Assert.Equal(wartosci, okno.Filtr.WybraneWartosci);
				okno.Dispose();
			}
			finally
			{
				global::MireMex.BuforStruktury.BuforStruktury.Kostki.Remove("olap01~;~fin~;~obroty");
				MenadzerDanychSkoroszytu.Instance.Odswiez(wb);
			}
		}

		[Fact]
		public void WyborSwiataZmiennychBezSerweraNieZwracaOK()
		{
			var okno = new WyborSwiataZmiennych();
			okno.Show();
			Kontrolka<Button>(okno, "bWybierz").PerformClick();
			Assert.Null(okno.SerwerDanych);
			Assert.NotEqual(DialogResult.OK, okno.DialogResult);
			okno.Dispose();
		}
	}
}
