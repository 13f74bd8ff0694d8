using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ExcelConnector;
using Xunit;
using R = global::Lib.Reflection;
using Konektor = global::ExcelConnector.ExcelConnector;

namespace Tests.ExcelConnector
{
	public class ExcelConnectorTests
	{
		/// <summary>Przycisk lub lista paska widziane przez Click/Change tylko przez Tag i ListIndex.</summary>
		public class Kontrolka
		{
			public string Tag { get; set; }
			public int ListIndex { get; set; }
		}

		// Konstruktor ustawia wątkowi kulturę języka Excela; test przywraca poprzednią.
		private static Konektor Utworz(out global::Excel.Application excel)
		{
			var kultura = Thread.CurrentThread.CurrentCulture;
			excel = new global::Excel.Application();
			var konektor = new Konektor(RCNames.Pl_WK, excel);
			Thread.CurrentThread.CurrentCulture = kultura;
			return konektor;
		}

		[Fact]
		public void AdresW1K1ZCytowanymArkuszem()
		{
			var a = new ExcelAddress(RCNames.Pl_WK, "='O''Neil'!W5K28");
			Assert.Equal("O'Neil", a.Worksheet);
			Assert.Equal(5, a.Row);
			Assert.Equal(28, a.Column);
			Assert.Equal("'O''Neil'!AB5", a.AsCanonicalAddress);
		}

		[Fact]
		public void AdresZ1S1WypisywanyNiemieckimiLiterami()
		{
			var a = new ExcelAddress(RCNames.De_ZS, "Blatt!Z2S3");
			Assert.Equal("'Blatt'!Z2S3", a.AsCanonicalAddressR1C1);
			Assert.Equal("R2C3", new ExcelAddress(RCNames.En_RC, "Blatt", 2, 3).AsLocalCanonicalAddressR1C1);
		}

		[Fact]
		public void AdresA1MaleLiteryTylkoPrzezDecode()
		{
			var a = new ExcelAddress(RCNames.Pl_WK, "Arkusz1!ab5");
			Assert.False(a.Correct);
			a.DecodeCanonicalAddress("Arkusz1!ab5");
			Assert.True(a.Correct);
			Assert.Equal(28, a.Column);
			Assert.Equal(5, a.Row);
		}

		[Fact]
		public void AdresBezArkuszaNiepoprawny()
		{
			Assert.False(new ExcelAddress(RCNames.Pl_WK, "A1").Correct);
		}

		[Fact]
		public void FunkcjeDodatkuTylkoNaNajwyzszymPoziomieIPozaTekstem()
		{
			var k = Utworz(out _);
			var lista = new List<string> { "miara", "element" };
			var f = "=SUMA(A1)+MIARA(\"a\"" + Konektor.SeparatorParametrowFormuly + "ELEMENT(\"x\"))*2+\"miara(\"";
			var znalezione = k.FindIxdavelFunctions(f, lista);
			Assert.Single(znalezione);
			Assert.Equal(f.IndexOf("MIARA"), znalezione[0].IndexFrom);
			Assert.Equal("*2", f.Substring(znalezione[0].IndexTo, 2));
			Assert.True(k.LookForIxdavelFunctions("=\"miara(\"&A1", lista));
			Assert.False(k.LookForIxdavelFunctionsExacly("=\"miara(\"&A1", lista));
			Assert.True(k.LookForIxdavelFunctionsExacly("=1+miara(A1)", lista));
		}

		[Fact]
		public void ArgumentMIARAZZakresuLaczonyZnakiemWiekszosci()
		{
			var k = Utworz(out var excel);
			R.InvokeMethod(excel.Workbooks, "Add");
			var arkusz = R.GetProperty(excel, "ActiveSheet");
			var zakres = R.GetProperty(arkusz, "Range", "A1", "A3");
			R.SetProperty(zakres, "Value", new object[,] { { "x" }, { 2.0 }, { "z" } });
			Assert.Equal("x>2>z", k.PodajWartoscParametru(zakres));
			Assert.Equal("", k.PodajWartoscParametru(System.Reflection.Missing.Value));
		}

		[Fact]
		public void FormulaELEMENTZElementamiPowiazanymi()
		{
			var k = Utworz(out _);
			var s = Konektor.SeparatorParametrowFormuly;
			Assert.Equal("=ELEMENT(\"Zr\"" + s + "\"[W].[A]\")", k.PrzygotujFormuleElement("Zr", "[W].[A]", true, null));
			Assert.Equal("=ELEMENT(\"Zr\"" + s + "\"[W].[A]\"" + s + "1" + s + "A1)", k.PrzygotujFormuleElement("Zr", "[W].[A]", true, new List<string> { "A1" }));
		}

		[Fact]
		public void TagPrzyciskuWskazujePolecenieMenu()
		{
			var k = Utworz(out _);
			var polecenia = new List<Konektor.PoleceniaMenu>();
			var przestawne = 0;
			k.OnInvokeMenuItemClickHandler += p => polecenia.Add(p);
			k.OnPivotMenuItemCellClick += (object c, ref bool a) => przestawne++;
			var anuluj = false;
			k.Click(new Kontrolka { Tag = "Zapisz_Arkusz" }, ref anuluj);
			k.Click(new Kontrolka { Tag = "MiaraXWezDoRaportu" }, ref anuluj);
			k.Click(new Kontrolka { Tag = "nieznany" }, ref anuluj);
			Assert.Equal(Konektor.PoleceniaMenu.Zapisz_Arkusz, Assert.Single(polecenia));
			Assert.Equal(1, przestawne);
		}

		[Fact]
		public void ZmianaListyTrybuPracyPrzekazujeIndeks()
		{
			var k = Utworz(out _);
			Konektor.PoleceniaMenu? polecenie = null;
			var indeks = 0;
			k.OnInvokeMenuItemChangeHandler += (p, i) => { polecenie = p; indeks = i; };
			k.Change(new Kontrolka { Tag = "TrybPracy", ListIndex = 3 });
			Assert.Equal(Konektor.PoleceniaMenu.TrybPracy, polecenie);
			Assert.Equal(3, indeks);
		}

		[Fact]
		public void KlikniecieFKDrillWMenuKomorkiDocieraDoZdarzenia()
		{
			var k = Utworz(out var excel);
			var klikniete = 0;
			k.OnMenuItemCellClick += (object c, ref bool a) => klikniete++;
			var pasek = R.GetItem(excel.CommandBars, "Cell");
			var przycisk = R.InvokeMethod(pasek, "FindControl", System.Type.Missing, System.Type.Missing, "FKDrill");
			R.InvokeMethod(przycisk, "Execute");
			Assert.Equal(1, klikniete);
		}

		[Fact]
		public void MenuTabeliPrzestawnejTylkoDlaZarejestrowanegoAWezDoPlanuZFunkcja()
		{
			// Init dostaje licencję tak jak od dodatku przy starcie; wynik to tagi menu kontekstowego tabeli przestawnej.
			Func<global::Licencja.Licencja, string[]> pozycje = licencja =>
			{
				var k = Utworz(out var excel);
				k.Init(licencja, false);
				var kontrolki = R.GetProperty(R.GetItem(excel.CommandBars, "PivotTable Context Menu"), "Controls");
				return Enumerable.Range(1, (int)R.GetProperty(kontrolki, "Count")).Select(i => (string)R.GetProperty(R.GetItem(kontrolki, i), "Tag")).ToArray();
			};
			Assert.Empty(pozycje(new global::Licencja.Licencja()));
			var bezPlanu = pozycje(new global::Licencja.Licencja(true, global::Licencja.Rodzaj.XAP, "Pal", "Firma", "", DateTime.MinValue));
			Assert.Contains("ZmienZrodlo", bezPlanu);
			Assert.DoesNotContain("WezDoPlanu", bezPlanu);
			Assert.Contains("WezDoPlanu", pozycje(new global::Licencja.Licencja(true, global::Licencja.Rodzaj.XAE, "Enterprise", "Firma", "", DateTime.MinValue)));
		}

		[Fact]
		public void OnWorkbookBeforeCloseMozeWstrzymacZamkniecie()
		{
			var k = Utworz(out var excel);
			var wb = R.InvokeMethod(excel.Workbooks, "Add");
			k.OnWorkbookBeforeClose += w => true;
			R.InvokeMethod(wb, "Close");
			Assert.Single(k.GetOpenedWorkBooks());
		}

		[Fact]
		public void TabelaPrzestawnaZDrugiegoArkuszaBezBleduWLogu()
		{
			// Pierwszy arkusz nie ma tabel przestawnych; szukana leży na drugim.
			var k = Utworz(out var excel);
			var wb = R.InvokeMethod(excel.Workbooks, "Add");
			var arkusze = R.GetProperty(wb, "Worksheets");
			var drugi = R.InvokeMethod(arkusze, "Add", Type.Missing, R.GetItem(arkusze, 1));
			var bufor = R.InvokeMethod(R.InvokeMethod(wb, "PivotCaches"), "Create");
			R.SetProperty(bufor, "Connection", "OLEDB;Provider=MSOLAP");
			R.SetProperty(bufor, "CommandText", "Obroty");
			var tabela = R.InvokeMethod(R.InvokeMethod(drugi, "PivotTables"), "Add", bufor, R.GetProperty(drugi, "Range", "B2"));
			R.SetProperty(tabela, "Tag", "OLAP|Kostka");
			global::Lib.Log.Pozycje.Clear();

			Assert.Equal("Obroty", k.PobierzTabelePrzestawnaSkoroszytu(wb, "OLAP|Kostka").CommandText);
			Assert.Null(k.PobierzTabelePrzestawnaSkoroszytu(wb, "OLAP|Brak"));
			Assert.Empty(global::Lib.Log.Pozycje);
		}

		[Fact]
		public void KopiaPodInnymRozszerzeniemNieUsuwaCudzegoPlikuONazwiePosredniej()
		{
			// Kopia .xls skoroszytu .xlsx przechodzi przez plik z rozszerzeniem źródła; ten, który już był, zostaje.
			var k = Utworz(out var excel);
			var katalog = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(katalog);
			try
			{
				var wb = R.InvokeMethod(excel.Workbooks, "Add");
				R.InvokeMethod(wb, "SaveAs", Path.Combine(katalog, "zrodlo.xlsx"));
				File.WriteAllText(Path.Combine(katalog, "kopia.xlsx"), "dane");
				Assert.NotNull(k.SaveCopy(wb, Path.Combine(katalog, "kopia.xls")));
				Assert.True(File.Exists(Path.Combine(katalog, "kopia.xls")));
				Assert.Equal("dane", File.ReadAllText(Path.Combine(katalog, "kopia.xlsx")));
			}
			finally { Directory.Delete(katalog, true); }
		}
	}
}
