using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aga.Controls.Tree;
using MireMex.Model.AsystentImportu;
using MireMex.Model.AsystentImportu.ProjektImportu;
using MireMex.Model.Struktura;
using Xunit;

namespace Tests.MireMex.Model
{
	public class AsystentImportuTests
	{
		[Fact]
		public void ImportKataloguMapujeKolumnySegmentNazwyIStalaIUzupelniaMiesiacZerem()
		{
			string katalog = Path.Combine(Path.GetTempPath(), "MireMexImport" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(katalog);
			File.WriteAllText(Path.Combine(katalog, "Obroty_2023_x.csv"), "Konto;Kwota;Mc\r\n201-01;12,5;3\r\n;;\r\n402;-7;11\r\n");
			File.WriteAllText(Path.Combine(katalog, "opis.txt"), "pominięty");
			var projekt = new ProjektImportu(new ZrodloDanych(katalog, false, true, false, true, "_", ZnakDziesietny.przecinek, null),
				new MiejsceDoceloweTabela("FK", "obroty", new List<string> { "rok" }));
			projekt.MapowaneKolumny.Add(new Mapowanie(new ObiektPlikuKolumna("Konto", 0), new ObiektBazyDanychKolumnaTabeli("konto", TypWartosci.twTekst)));
			projekt.MapowaneKolumny.Add(new Mapowanie(new ObiektPlikuKolumna("Kwota", 1), new ObiektBazyDanychKolumnaTabeli("kwota", TypWartosci.twMoneta)));
			projekt.MapowaneKolumny.Add(new Mapowanie(new ObiektPlikuKolumna("Mc", 2), new ObiektBazyDanychKolumnaTabeli("mc", TypWartosci.twTekst, KonwersjaDanychWejsciowych.WypelnijWiadacymiZeramiMiesiacFK)));
			projekt.MapowaneKolumny.Add(new Mapowanie(new ObiektPlikuSegment(2, -1, -1), new ObiektBazyDanychKolumnaTabeli("rok", TypWartosci.twLiczba)));
			projekt.MapowaneKolumny.Add(new Mapowanie(new ObiektPlikuStalaWartosc("PLN"), new ObiektBazyDanychKolumnaTabeli("waluta", TypWartosci.twTekst)));
			var serwer = new SerwerTestowy();
			using var podsumowanie = ImportujKatalog(serwer, projekt, out bool wynik);
			Directory.Delete(katalog, true);

			Assert.True(wynik);
			// Czyszczenie wg kolumny "rok" raz dla powtarzającej się wartości, potem wiersze pliku (pusty pominięty):
			// segment 2 nazwy pliku, kwota jako liczba z kropką, miesiąc uzupełniony zerem, stała waluta.
			Assert.Equal(new[] { "set dateformat ymd", "delete from FK..[obroty] where [rok] = 2023",
				"insert into FK..obroty([konto],[kwota],[mc],[rok],[waluta]) select '201-01',12.50,'03',2023,'PLN'",
				"insert into FK..obroty([konto],[kwota],[mc],[rok],[waluta]) select '402',-7.00,'11',2023,'PLN'" }, serwer.Polecenia);
			Assert.Equal(new[] { 2, 2, 0 }, new[] { podsumowanie.IloscPoprawnych, podsumowanie.IloscZaimportowanych, podsumowanie.IloscBlednych });
		}

		[Fact]
		public void WierszKrotszyNizPierwszyJestBlednymWierszemAImportTrwaDalej()
		{
			string katalog = Path.Combine(Path.GetTempPath(), "MireMexImport" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(katalog);
			File.WriteAllText(Path.Combine(katalog, "a.csv"), "Konto;Kwota;Mc\r\n201;12;03\r\n502;5\r\n402;-7;11\r\n");
			File.WriteAllText(Path.Combine(katalog, "b.csv"), "Konto;Kwota;Mc\r\n301;4;05\r\n");
			var projekt = new ProjektImportu(new ZrodloDanych(katalog, false, true, false, true, "_", ZnakDziesietny.przecinek, null),
				new MiejsceDoceloweTabela("FK", "obroty", new List<string>()));
			projekt.MapowaneKolumny.Add(new Mapowanie(new ObiektPlikuKolumna("Konto", 0), new ObiektBazyDanychKolumnaTabeli("konto", TypWartosci.twTekst)));
			projekt.MapowaneKolumny.Add(new Mapowanie(new ObiektPlikuKolumna("Kwota", 1), new ObiektBazyDanychKolumnaTabeli("kwota", TypWartosci.twMoneta)));
			projekt.MapowaneKolumny.Add(new Mapowanie(new ObiektPlikuKolumna("Mc", 2), new ObiektBazyDanychKolumnaTabeli("mc", TypWartosci.twTekst)));
			var serwer = new SerwerTestowy();

			// Pytanie o import mimo błędnych wierszy dostaje odpowiedź "Tak".
			using var podsumowanie = ImportujKatalog(serwer, projekt, out bool wynik);
			Directory.Delete(katalog, true);

			Assert.True(wynik);
			Assert.Equal(new[] { "insert into FK..obroty([konto],[kwota],[mc]) select '201',12.00,'03'", "insert into FK..obroty([konto],[kwota],[mc]) select '402',-7.00,'11'",
				"insert into FK..obroty([konto],[kwota],[mc]) select '301',4.00,'05'" }, serwer.Polecenia);
			var pliki = ((TreeModel)podsumowanie.Controls.OfType<TreeViewAdv>().Single().Model).Nodes;
			Assert.Equal(new[] { "a.csv - import z błędami", "b.csv" }, pliki.Select(n => n.Text));
			Assert.Equal(new[] { "Wierszy poprawnych: 2", "Wierszy zaimportowanych: 2", "Wierszy błędnych: 1" }, pliki[0].Nodes.Take(3).Select(n => n.Text));
		}

		[Fact]
		public void DataTrafiaDoBazyWFormacieNiezaleznymOdKultury()
		{
			string katalog = Path.Combine(Path.GetTempPath(), "MireMexImport" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(katalog);
			File.WriteAllText(Path.Combine(katalog, "a.csv"), "Konto;Data\r\n201;2023-03-15\r\n");
			var projekt = new ProjektImportu(new ZrodloDanych(katalog, false, true, false, true, "_", ZnakDziesietny.przecinek, null),
				new MiejsceDoceloweTabela("FK", "obroty", new List<string>()));
			projekt.MapowaneKolumny.Add(new Mapowanie(new ObiektPlikuKolumna("Konto", 0), new ObiektBazyDanychKolumnaTabeli("konto", TypWartosci.twTekst)));
			projekt.MapowaneKolumny.Add(new Mapowanie(new ObiektPlikuKolumna("Data", 1), new ObiektBazyDanychKolumnaTabeli("data", TypWartosci.twData)));
			var serwer = new SerwerTestowy();
			using var podsumowanie = ImportujKatalog(serwer, projekt, out bool wynik);
			Directory.Delete(katalog, true);

			Assert.Equal(new[] { "insert into FK..obroty([konto],[data]) select '201','20230315'" }, serwer.Polecenia);
		}

		[Fact]
		public void PodwojneKlikniecieWartosciZapisujeWpisanaStala()
		{
			using var projekt = new ProjektAsystentaImportu(int.MinValue, null);
			var drzewo = (TreeViewAdv)typeof(ProjektAsystentaImportu).GetField("tvWymiary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(projekt);
			var wezel = new ProjektAsystentaImportu.StrukturaModelu("Waluta", "waluta", ProjektAsystentaImportu.StrukturaModelu.RodzajObiektuEnum.atrybutWymiaru);
			drzewo.Model = new TreeModel();
			drzewo.Model.Nodes.Add(wezel);
			var klikniecie = new TreeNodeAdvMouseEventArgs(new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
			typeof(TreeNodeAdvMouseEventArgs).GetProperty("Node").SetValue(klikniecie, wezel.AdvNode);
			typeof(TreeNodeAdvMouseEventArgs).GetProperty("Control").SetValue(klikniecie, typeof(ProjektAsystentaImportu).GetField("ntbMapowaniaWartosc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(projekt));
			var timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) => { foreach (var f in Application.OpenForms.OfType<global::MireMex.Dialogs.InputForm>().ToList()) { f.Value = "PLN"; f.DialogResult = DialogResult.OK; } };
			timer.Start();
			try { typeof(ProjektAsystentaImportu).GetMethod("tvWymiary_NodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(projekt, new object[] { drzewo, klikniecie }); }
			finally { timer.Stop(); timer.Dispose(); }

			Assert.Equal(ProjektAsystentaImportu.StrukturaModelu.RodzajMapowaniaEnum.wartoscStala, wezel.RodzajMapowania);
			Assert.Equal("PLN", wezel.MapowanaWartosc);
		}

		[Fact]
		public void WersjaDziesietnaZLiczbyCalkowitejJestWersjaBiezaca()
		{
			var model = new global::MireMex.Model.Model(7, int.MinValue, "Sprzedaz", "", false)
			{
				SerwerDanych = new SerwerTestowy { Skalar = 20 }, PosiadaWersjonowanieMiar = true,
				RodzajWersjonowaniaMiar = global::MireMex.Model.RodzajWersjonowaniaMiar.WersjonowanieGlobalne,
				RodzajNumerowaniaWersjonowaniaMiar = global::MireMex.Model.RodzajNumerowaniaWersjonowaniaMiar.LiczbyZCzesciaDziesietna
			};
			var typ = typeof(ProjektAsystentaImportu).Assembly.GetType("MireMex.Model.AsystentImportu.AsystentImportu_ImportFormatki");
			var import = Activator.CreateInstance(typ);
			typ.GetField("model", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(import, model);
			var wersja = new global::MireMex.Model.AtrybutWymiaru(model, null, "wersja", TypWartosci.twLiczba, false, false);
			var argumenty = new object[] { null, new[] { new[] { new object[] { wersja, 2.0 } } }, null, 1, "" };

			Assert.True((bool)typ.GetMethod("TestujDaneArkusza_TestujWiersz_PoprawnaWersjaMiar", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(import, argumenty), (string)argumenty[4]);
		}

		[Fact]
		public void ImportKataloguZapisujeWersjeDziesietnaZLiczbyCalkowitejWDziesiatych()
		{
			var model = new global::MireMex.Model.Model(7, int.MinValue, "Sprzedaz", "", false)
			{
				PosiadaWersjonowanieMiar = true, RodzajWersjonowaniaMiar = global::MireMex.Model.RodzajWersjonowaniaMiar.WersjonowanieGlobalne,
				RodzajNumerowaniaWersjonowaniaMiar = global::MireMex.Model.RodzajNumerowaniaWersjonowaniaMiar.LiczbyZCzesciaDziesietna
			};
			var projekt = new ProjektImportu(new ZrodloDanych(Path.GetTempPath(), false, true, false, true, "_", ZnakDziesietny.przecinek, null),
				new MiejsceDoceloweTabela("FK", "obroty", new List<string>()));
			var typ = typeof(ProjektAsystentaImportu).Assembly.GetType("MireMex.Model.AsystentImportu.AsystentImportu_ImportKatalogu");
			var import = Activator.CreateInstance(typ, new SerwerTestowy(), projekt);
			var wersja = new global::MireMex.Model.AtrybutWymiaru(model, null, "wersja", TypWartosci.twLiczba, false, false);
			typ.GetField("model", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(import, model);
			typ.GetField("awWersja", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(import, wersja);
			typ.GetField("staleWartosciAtrybutowWymiarowDlaPliku", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(import, new Dictionary<string, string> { { "wersja", "2" } });
			var identyfikatory = new Dictionary<global::MireMex.Model.AtrybutWymiaru, int>();
			typ.GetMethod("AgregujZawartoscPliku_OdczytajIdentyfikatoryAtrybutowWymiarow", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(import, new object[] { null, new Dictionary<string, Dictionary<int, Dictionary<string, int>>>(), identyfikatory });

			Assert.Equal(20, identyfikatory[wersja]);
		}

		/// <summary>
		/// Import katalogu przez MenadzerAsystentaImportu: wybór plików zatwierdza pliki zaznaczone domyślnie, pytania dostają odpowiedź "Tak";
		/// zwraca okno podsumowania.
		/// </summary>
		static AsystentImportuPodsumowanieNowe ImportujKatalog(SerwerTestowy serwer, ProjektImportu projekt, out bool wynik)
		{
			var menadzer = Activator.CreateInstance(typeof(AsystentImportuWyborPlikow).Assembly.GetType("MireMex.Model.AsystentImportu.MenadzerAsystentaImportu"));
			var timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.DialogResult = f is AsystentImportuWyborPlikow ? DialogResult.OK : DialogResult.Yes; };
			timer.Start();
			try { wynik = (bool)menadzer.GetType().GetMethod("ImportujKatalog", new[] { typeof(global::MireMex.Model.Serwery.ISerwerDanych), typeof(ProjektImportu), typeof(string), typeof(bool) })
				.Invoke(menadzer, new object[] { serwer, projekt, "obroty", false }); }
			finally { timer.Stop(); timer.Dispose(); }
			return Application.OpenForms.OfType<AsystentImportuPodsumowanieNowe>().Single();
		}
	}
}
