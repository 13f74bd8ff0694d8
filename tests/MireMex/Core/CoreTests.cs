using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AkcjeKonsolidacji;
using AkcjeKonsolidacji.Akcje;
using Ixdavel;
using MireMex;
using MireMex.BuforStruktury;
using MireMex.BuforStruktury.Obiekty;
using MireMex.Ixdavel;
using MireMex.Managers;
using ImportFK = MireMex.Model.AsystentImportu.ProjektImportu.ImportFK;
using TypImportuFK = MireMex.Model.AsystentImportu.ProjektImportu.TypImportuFK;
using MireMex.Model.DaneSkoroszytu;
using MireMex.Model.Zrodla;
using Xunit;
using Bufor = MireMex.Ixdavel.Bufor.Bufor;
using Konsolidacja = MireMex.Konsolidacja.Konsolidacja;
using Jezyk = Lib.MenadzerJezykow;
using R = Lib.Reflection;
using Typ = MireMex.Ixdavel.Bufor.PozycjaBufora.TypZapytania;

namespace Tests.MireMex.Core
{
	/// <summary>Excel wołający funkcję arkusza z komórki: Application.Caller to ta komórka.</summary>
	public class ExcelZKomorka : global::Excel.Application
	{
		public object Komorka;
		public object Caller => Komorka;
	}

	/// <summary>Funkcje arkusza, bufor zapytań i skrypt konsolidacji tak, jak łączy je dodatek (tryb ręczny bufora: zapytania trafiają do bufora, nie do serwera).</summary>
	public class CoreTests : IDisposable
	{
		static readonly ExcelZKomorka excel = new ExcelZKomorka();
		static readonly object skoroszyt = R.InvokeMethod(excel.Workbooks, "Add");
		static readonly object komorka = R.GetProperty(R.GetProperty(excel, "ActiveSheet"), "Range", "B2");
		readonly ConstsClass consts = MenadzerKonfiguracji.Instance.Consts;
		readonly int tryb;
		readonly ConstsClass.RodzajInformacjiOBledzie informacja;
		readonly DaneSkoroszytu dane;
		readonly BI bi = new BI();
		readonly List<string> pliki = new List<string>();

		static global::MireMex.Model.Serwery.SerwerDanychMsSQL SerwerSql() => new global::MireMex.Model.Serwery.SerwerDanychMsSQL("sql", "srv01", new global::Serwery.SerwerDanychMsSQLAutoryzacja(global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows, null, null));

		public CoreTests()
		{
			var kultura = System.Threading.Thread.CurrentThread.CurrentCulture;
			typeof(ModulStartowy).GetField("_connector", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new global::ExcelConnector.ExcelConnector(global::ExcelConnector.RCNames.Pl_WK, excel));
			System.Threading.Thread.CurrentThread.CurrentCulture = kultura;
			excel.Komorka = komorka;
			R.InvokeMethod(skoroszyt, "Activate");
			if (ModulStartowy.OknoKomunikaty == null) ModulStartowy.OknoKomunikaty = new global::MireMex.Dialogs.ListaKomunikatow { Visible = false };
			tryb = consts.AktywnyTrybPracy_Get;
			informacja = consts.Zaawansowane_informacjaOBledzie;
			consts.AktywnyTrybPracy_Set = 1;
			consts.Zaawansowane_informacjaOBledzie = ConstsClass.RodzajInformacjiOBledzie.OpisBledu;
			Przeliczanie.Instance.Bufor.WyczyscBufor();
			MenadzerKomunikatow.Instance.WyczyscListeKomunikatow();
			dane = MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszyt);
			dane.ListaZrodel["fk"] = new ZrodloDanych("FK", SerwerSql(), "fin", "obroty");
			dane.ListaZrodel["kostka"] = new ZrodloKostek("Kostka", new global::MireMex.Model.Serwery.SerwerKostekAnalysisServices("olap", "olap01", new global::Serwery.SerwerKostekAnalysisServicesAutoryzacja(global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaWidows, null, null)), "fin", "Obroty");
		}

		public void Dispose()
		{
			BI.NIE_PRZELICZAJ_NICZEGO = BI.BRAK_ZRODLA_DOMYSLNEGO = false;
			BIHooks.ClearPublikacjaBeforeHook();
			BIHooks.ClearPublikacjaAfterHook();
			consts.AktywnyTrybPracy_Set = tryb;
			consts.Zaawansowane_informacjaOBledzie = informacja;
			dane.DomyslneZrodlo = null;
			dane.ListaZrodel.Clear();
			Przeliczanie.Instance.Bufor.WyczyscBufor();
			pliki.ForEach(File.Delete);
		}

		/// <summary>Wywołanie jak z Excela: pominięte argumenty (i null) przychodzą jako Missing, a parametry z wartością domyślną dostają ją.</summary>
		object Funkcja(string nazwa, params object[] argumenty)
		{
			var m = typeof(BI).GetMethod(nazwa);
			return m.Invoke(bi, m.GetParameters().Select((p, i) => i < argumenty.Length && argumenty[i] != null ? argumenty[i] : Missing.Value).ToArray());
		}

		static string Msg(Type typ, string id, params object[] a) => string.Format(Jezyk.Instance.GetMsg(typ, Jezyk.Typ.Messages, id), a);
		static string Zapytanie() => Assert.Single(Przeliczanie.Instance.Bufor.PozycjeBufora).Zapytanie;
		static string KomunikatKomorki() => MenadzerKomunikatow.Instance.ListaKomunikatow.Values.SelectMany(d => d.Values).Single().Tresc;
		static string PrzeliczBufor => BI.Lang.GetMsg("PrzeliczBufor");

		[Fact]
		public void NiePrzeliczajNiczego_FunkcjeArkuszaZwracajaNullBezHakowIZapytan()
		{
			int haki = 0;
			BIHooks.PublikacjaBeforeHook += (f, z) => ++haki > 0;
			BI.NIE_PRZELICZAJ_NICZEGO = true;
			foreach (var f in new[] { "ELEMENT", "MIARA", "MIARAE", "MIARAX", "ZMIARA", "FK", "FKD", "XFILTR" })
				Assert.Null(Funkcja(f, "Kostka", "wn/401", "Czas|Rok", "2020"));
			Assert.Equal(0, haki);
			Assert.Empty(Przeliczanie.Instance.Bufor.PozycjeBufora);
		}

		[Fact]
		public void Element_BezObiektuLubZNieznanymZrodlem_ZwracaBladZapisanyDlaKomorki()
		{
			var wyniki = new List<bool>();
			BIHooks.PublikacjaAfterHook += (f, z, ok, polaczenie) => wyniki.Add(ok);
			Assert.Equal(BI.Lang.GetMsg("ELEMENT_ERROR_003"), Funkcja("ELEMENT", "Kostka", ""));
			Assert.Equal(BI.Lang.GetMsg("ELEMENT_ERROR_003"), KomunikatKomorki());
			Assert.Equal(BI.Lang.GetMsg("ELEMENT_ERROR_001"), Funkcja("ELEMENT", "Brak", "[Czas].[Rok].&[2020]"));
			Assert.Equal(new[] { false, false }, wyniki);
		}

		[Fact]
		public void Element_KazdyHakPrzedPublikacjaMozeWstrzymacFunkcje()
		{
			BIHooks.PublikacjaBeforeHook += (f, z) => false;
			BIHooks.PublikacjaBeforeHook += (f, z) => true;
			Assert.Null(Funkcja("ELEMENT", "Brak", "[Czas].[Rok].&[2020]"));
		}

		[Fact]
		public void Element_ZwracaLiczbeTekstZZeremWiodacymLubCalaHierarchie()
		{
			var h = new Hierarchia("Rok", "[Czas].[Rok]");
			var rok = global::Common.NodeTree<Obiekt>.NewTree().Root.AddChild(new Obiekt("2020") { NazwaUnikalna = "[Czas].[Rok].&[2020]", NazwaWyswietlana = "2020", Hierarchia = h });
			var kod = rok.AddChild(new Obiekt("007") { NazwaUnikalna = "[Czas].[Rok].&[2020].&[007]", NazwaWyswietlana = "007", Hierarchia = h });
			var kostka = new Kostka("Obroty");
			kostka.DodajElement(rok);
			kostka.DodajElement(kod);
			BuforStruktury.Kostki["olap01~;~fin~;~obroty"] = kostka;
			try
			{
				object komorkaZrodla = R.GetProperty(R.GetProperty(excel, "ActiveSheet"), "Range", "A1");
				R.SetProperty(komorkaZrodla, "Value", "Kostka");
				string zrodloHaka = null;
				BIHooks.PublikacjaBeforeHook += (f, z) => (zrodloHaka = z) != null;
				Assert.Equal(2020d, Funkcja("ELEMENT", komorkaZrodla, "[Czas].[Rok].&[2020]", false));
				Assert.Equal("Kostka", zrodloHaka);
				Assert.Equal("007", Funkcja("ELEMENT", "Kostka", "[Czas].[Rok].&[2020].&[007]", false));
				Assert.Equal("2020|007", Funkcja("ELEMENT", "Kostka", "[Czas].[Rok].&[2020].&[007]"));
				// Komórka powiązana bez funkcji ELEMENT: błąd zamiast wartości.
				Assert.Equal("w komórce wskazanej jako powiązana nie ma poprawnej funkcji ELEMENT", Funkcja("ELEMENT", "Kostka", "[Czas].[Rok].&[2020]", false, komorkaZrodla));
			}
			finally { BuforStruktury.Kostki.Remove("olap01~;~fin~;~obroty"); }
		}

		[Fact]
		public void ParsujElement_ZachowujeSeparatorWCudzyslowieIZbieraElementyPowiazane()
		{
			char s = BI.SEPARATOR_PARAMETROW_FORMULY;
			var powiazane = new List<string>();
			Assert.True(BI.ParsujElement($"=ELEMENT(\"Kostka\"{s}\"[Klient].[Kowalski{s} Jan]\"{s}FALSE{s}A1{s}B1)", out string zrodlo, out string obiekt, out bool cala, powiazane));
			Assert.Equal(new object[] { "\"kostka\"", $"\"[klient].[kowalski{s} jan]\"", false }, new object[] { zrodlo, obiekt, cala });
			Assert.Equal(new[] { "a1", "b1" }, powiazane);
		}

		[Fact]
		public void Miara_BudujeMdxZParPogrupowanychWedlugWymiaruIOdkladaGoDoBufora()
		{
			Assert.Equal(PrzeliczBufor, Funkcja("MIARA", "Kostka", "Obrot", "Czas|Rok", "2020", "Klient", "a>b", "Czas|Mc", "3"));
			Assert.Equal("WITH MEMBER [Czas].[Rok].[xaFiltrUniq] AS 'SUM({[Czas].[Rok].[2020]})'MEMBER [Czas].[Mc].[xaFiltrUniq] AS 'SUM({[Czas].[Mc].[3]})'" +
				"MEMBER [Klient].[xaFiltrUniq] AS 'SUM({[Klient].[a],[Klient].[b]})' SELECT {[Measures].[obrot]} ON 0 FROM [Obroty] " +
				"WHERE ([Czas].[Rok].[xaFiltrUniq],[Czas].[Mc].[xaFiltrUniq],[Klient].[xaFiltrUniq])", Zapytanie());
		}

		public static IEnumerable<object[]> BledneArgumentyMiary() => new[]
		{
			new object[] { "MIARA", "BrakZdefiniowanejMiary", new object[0], new object[] { "Kostka", " " } },
			new object[] { "MIARA", "PodaneZrodloJestNiepoprawneDlaFunkcji", new object[] { "fk", "MIARA" }, new object[] { "FK", "obrot" } },
			new object[] { "MIARA", "ZduplikowaneParametryFunkcji", new object[] { "MIARA", "czas|ROK" }, new object[] { "Kostka", "obrot", "Czas|Rok", "2020", "czas|ROK", "2021" } },
			new object[] { "KZAHL", "WystapiloMissingWParametrachFunkcji", new object[] { "MIARA" }, new object[] { "Kostka", "obrot", "Czas|Rok", null, "Klient", "a" } },
		};

		/// <summary>KZAHL (niemiecka nazwa) przekazuje pominięte argumenty do MIARA jako Missing.</summary>
		[Theory, MemberData(nameof(BledneArgumentyMiary))]
		public void Miara_BledneArgumentyDajaBladBezZapytania(string funkcja, string id, object[] argumentyKomunikatu, object[] argumenty)
		{
			Assert.Equal(BI.Lang.GetMsg(id, argumentyKomunikatu), Funkcja(funkcja, argumenty));
			Assert.Equal(BI.Lang.GetMsg(id, argumentyKomunikatu), KomunikatKomorki());
			Assert.Empty(Przeliczanie.Instance.Bufor.PozycjeBufora);
		}

		[Fact]
		public void Miara_BezZrodla_BierzeZrodloDomyslneSkoroszytuAGdyGoBrakZglaszaBlad()
		{
			Assert.Equal(BI.Lang.GetMsg("NieokresloneZrodloDomyslne"), Funkcja("MIARA", null, "obrot"));
			Assert.True(BI.BRAK_ZRODLA_DOMYSLNEGO);
			dane.DomyslneZrodlo = "kostka";
			Assert.Equal(PrzeliczBufor, Funkcja("MIARA", null, "obrot"));
			Assert.Equal(" SELECT {[Measures].[obrot]} ON 0 FROM [Obroty]", Zapytanie());
		}

		[Fact]
		public void Fk_DlaZrodlaMsSql_TworzySqlZeSkladnikowFormuly()
		{
			Assert.Equal(PrzeliczBufor, Funkcja("FK", "WN/40'1-ma/402:405+wn/5*", "styczeń", 2023d, "FK"));
			const string w = "FROM [obroty] WHERE ROK = '2023' AND MC = '01' AND ";
			Assert.Equal("SELECT 0+ISNULL((SELECT SUM(ISNULL(wn,0)) " + w + "LEN(LTRIM(RTRIM(KONTO))) = 4 AND LTRIM(RTRIM(KONTO)) = '40''1'),0)" +
				"-ISNULL((SELECT SUM(ISNULL(ma,0)) " + w + "LEN(LTRIM(RTRIM(KONTO))) = 3 AND LTRIM(RTRIM(KONTO)) BETWEEN '402' AND '405'),0)" +
				"+ISNULL((SELECT SUM(ISNULL(wn,0)) " + w + "LTRIM(RTRIM(KONTO)) LIKE '5%'),0)", Zapytanie());
		}

		[Fact]
		public void Fk_DlaKostki_TworzyMdxDlaKazdegoSkladnikaFormuly()
		{
			Assert.Equal(PrzeliczBufor, Funkcja("FK", "wn/401<4?2-ma/402:415", 3, 2023, "Kostka"));
			const string p = "WITH MEMBER [Measures].[xaFkUniq] AS '0", k = "' SELECT {[ROK].&[2023]} ON 0,{[MC].&[03]} ON 1, {[Measures].[xaFkUniq]} ON 2 FROM [Obroty]";
			Assert.Equal(new[] {
				p + "+SUM({[ko1].[4]}*{[ko2].[0]}*{[ko3].[1]},[Measures].[wn])" + k,
				p + "-SUM({[ko1].[4]}*{[ko3].[2]},[Measures].[wn])" + k,
				p + "-SUM({[ko1].[4]:[ko1].[4]}*{[ko2].[0]:[ko2].[0]}*{[ko3].[2]:[ko3].[9]},[Measures].[ma])-SUM({[ko1].[4]:[ko1].[4]}*{[ko2].[1]:[ko2].[1]}*{[ko3].[0]:[ko3].[5]},[Measures].[ma])" + k,
			}, Przeliczanie.Instance.Bufor.PozycjeBufora.Select(x => x.Zapytanie));
		}

		public static IEnumerable<object[]> BledneFormulyFk() => new[]
		{
			new object[] { "wn401", 1, "BrakZnakuOddzielajacegoMiareOdKonta", new object[0] },
			new object[] { "wn/401", 13, "NiepoprawnaNazwaMiesiaca", new object[] { "13" } },
			new object[] { "wn/4*01", 1, "ZnakNiePowinienZnajdowacSieWSrodkuKonta", new object[] { "*" } },
			new object[] { "wn/401:402:403", 1, "BlednieUzytyZnak", new object[] { ":" } },
			new object[] { "wn/40*:45", 1, "ZakresKontNieDopuszczaUzywaniaZnakowMaskowania", new object[0] },
			new object[] { "wn/401>:402", 1, "BledneWystapienieZnakuWFormuleKsiegowej", new object[] { ':', 8 } },
			new object[] { "wn/401:+ma/402", 1, "BledneWystapienieZnakuWFormuleKsiegowej", new object[] { '+', 8 } },
			new object[] { "wn/401+ma/", 1, "NiedokonczonaFormula", new object[0] },
		};

		[Theory, MemberData(nameof(BledneFormulyFk))]
		public void Fk_BlednaFormulaLubMiesiacDajeBladBezZapytania(string formula, int miesiac, string id, object[] argumentyKomunikatu)
		{
			Assert.Equal(BI.Lang.GetMsg(id, argumentyKomunikatu), Funkcja("FK", formula, miesiac, 2023, "FK"));
			Assert.Empty(Przeliczanie.Instance.Bufor.PozycjeBufora);
		}

		[Fact]
		public void Fkd_BierzeRokIMiesiacZDaty()
		{
			Funkcja("FKD", "wn/401", new DateTime(2023, 3, 15), "FK");
			Assert.Contains("WHERE ROK = '2023' AND MC = '03' ", Zapytanie());
			Przeliczanie.Instance.Bufor.WyczyscBufor();
			Funkcja("FKD", "wn/401", "2024-11-30", "FK");
			Assert.Contains("WHERE ROK = '2024' AND MC = '11' ", Zapytanie());
		}

		[Fact]
		public void FkDrill_PrzygotowujePolaczenieIZapytanieTransakcjiImportuFK()
		{
			var import = new ImportFK("imp", TypImportuFK.ImportDanychFK, dane.ListaZrodel["fk"], new ZrodloDanych("Transakcje", SerwerSql(), "fin", "trans"), null);
			MenadzerKonfiguracji.Instance.ListaImportowFK.Add(import);
			try
			{
				Assert.Null(Funkcja("FKDrill", "sw/401-sm/40*", "luty", 2023, "FK"));
				Assert.EndsWith(";Data Source=srv01;Initial Catalog=fin;Integrated Security=SSPI", FKDrill.Connection);
				Assert.Equal(new object[] { 2023, 2, "trans" }, new object[] { FKDrill.Rok, FKDrill.Miesiac, FKDrill.NazwaTabeliTransakcji });
				const string s = "SELECT  * FROM [trans] \nWHERE ROK = '2023' AND MC in ('02','11') \n";
				Assert.Equal(s + "AND ISNULL(MW,0) <> 0 \nAND LEN(LTRIM(RTRIM(KONTO))) = 3 AND LTRIM(RTRIM(KONTO)) = '401'\n\n\n UNION ALL " +
					s + "AND ISNULL(MM,0) <> 0 \nAND LTRIM(RTRIM(KONTO)) LIKE '40%'\n", FKDrill.ZbudujZapytanieSQL(new List<int> { 2, 11 }, true));
			}
			finally
			{
				MenadzerKonfiguracji.Instance.ListaImportowFK.Remove(import);
				FKDrill.Clear();
			}
		}

		[Fact]
		public void Bufor_RozneZrodlaTegoSamegoKluczaMajaOsobneWpisyCzyszczoneRazemPoKluczu()
		{
			var bufor = new Bufor();
			var a = new ZrodloDanych("A", SerwerSql(), "fin", "obroty");
			var b = new ZrodloDanych("B", SerwerSql(), "fin", "salda");
			Assert.Equal(a.ConnectionString, b.ConnectionString);
			Assert.Null(bufor.PobierzWartosc(Typ.SQL, a, "select 1"));
			Assert.Null(bufor.PobierzWartosc(Typ.SQL, b, "select 1"));
			Assert.Null(bufor.PobierzWartosc(Typ.SQL, a, "select 2"));
			bufor.ZapiszWartosc(Typ.SQL, a, "select 1", 1d, TimeSpan.Zero);
			bufor.ZapiszWartosc(Typ.SQL, b, "select 1", 2d, TimeSpan.Zero);
			Assert.Equal(new object[] { 1d, 2d }, new[] { bufor.PobierzWartosc(Typ.SQL, a, "select 1"), bufor.PobierzWartosc(Typ.SQL, b, "select 1") });
			Assert.Equal("select 2", Assert.Single(Assert.Single(bufor.PobierzNieprzeliczone()).Value).Zapytanie);
			bufor.WyczyscBufor(bufor.GetMD5(a.ConnectionString + "select 1"));
			Assert.Equal(new[] { "select 2" }, bufor.PozycjeBufora.Select(p => p.Zapytanie));
			bufor.WyczyscBufor();
			Assert.Empty(bufor.PozycjeBufora);
		}

		[Fact]
		public void Przeliczanie_TrybRecznyOdkladaZapytanieAPoPrzeliczeniuOddajeWartoscZBufora()
		{
			var z = dane.ListaZrodel["fk"];
			Assert.Equal(BI.LangPrzeliczanie.GetMsg("PrzeliczBufor"), Przeliczanie.Instance.WykonajZapytanie(Typ.SQL, z, "select 1"));
			Assert.Equal("select 1", Assert.Single(Przeliczanie.Instance.Bufor.PobierzNieprzeliczone()[z]).Zapytanie);
			Przeliczanie.Instance.Bufor.ZapiszWartosc(Typ.SQL, z, "select 1", 5d, TimeSpan.Zero);
			Assert.Equal(5d, Przeliczanie.Instance.WykonajZapytanie(Typ.SQL, z, "select 1"));
			Assert.Empty(Przeliczanie.Instance.Bufor.PobierzNieprzeliczone());
		}

		static LokalizacjaModelu Model(int id) => new LokalizacjaModelu(new global::Serwery.SerwerDanychMsAccess("Access", @"C:\dane\model.mdb"), id, "Model " + id);
		static List<LokalizacjaModelu> Modele(int id) => new List<LokalizacjaModelu> { Model(id) };
		static AkcjaPrzeliczanieIteracyjne Iteracja(string plik, string klucz, int model) => new AkcjaPrzeliczanieIteracyjne(AkcjaPrzeliczanieIteracyjne.TypZapisywaniaDanych.Arkusze, plik, klucz, Model(model), "region", new List<Dictionary<int, string>>(), new List<string>());

		static string Skrypt(params Akcja[] akcje)
		{
			var doc = new global::Lib.Serializer.XmlSerializer();
			var k = doc.CreateNode(null, "konsolidacja");
			foreach (var a in akcje) a.Serialize(doc, doc.CreateNode(k, "akcja"));
			return doc.OuterXml;
		}

		string ZapiszNowySkoroszyt(string rozszerzenie, out object wb)
		{
			wb = R.InvokeMethod(excel.Workbooks, "Add");
			string plik = Path.Combine(Path.GetTempPath(), "MireMexCore" + Guid.NewGuid().ToString("N") + rozszerzenie);
			R.InvokeMethod(wb, "SaveAs", plik);
			pliki.Add(plik);
			return plik;
		}

		static string Blad(Konsolidacja k, int nr, string id, params object[] a) => Msg(typeof(Konsolidacja), "Operacja", nr, Msg(k.Operacje[nr - 1].GetType(), id, a));

		[Fact]
		public void Konsolidacja_CzytaKazdyTypKrokuISprawdzaIstnienieSkoroszytowIModeli()
		{
			string brak = Path.Combine(Path.GetTempPath(), "brak", "x.xlsx");
			var k = Konsolidacja.Deserialize(Skrypt(new AkcjaPobierzDaneDoSkoroszytu(brak, Modele(1)), new AkcjaPrzeliczKostkiXelfinowe(Modele(2)), Iteracja(brak, "h", 3),
				new AkcjaPrzeliczSkoroszyt(new List<string> { brak }), new AkcjaPublikujSkoroszyt(new List<string> { brak }), new AkcjaUruchomianieProcesowETL("Wtyczka", "Proces", "tag", "<x/>"),
				new AkcjaZamknijSkoroszyt(brak), new AkcjaZapiszDaneZeSkoroszytu(brak, Modele(4))));
			Assert.Equal(new[] { "OperacjaPobierzDaneDoSkoroszytu", "OperacjaPrzeliczKostkiXelfinowe", "OperacjaPrzeliczanieIteracyjne", "OperacjaPrzeliczSkoroszyt",
				"OperacjaPublikujSkoroszyt", "OperacjaUruchomianieProcesowETL", "OperacjaZamknijSkoroszyt", "OperacjaZapiszDaneZeSkoroszytu" }, k.Operacje.Select(o => o.GetType().Name));
			bool poprawna = true;
			OknaModalne.Zamykaj(() => poprawna = k.SprawdzPoprawnosc());
			Assert.False(poprawna);
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 7, 8 }.Select(n => n == 2 ? Blad(k, 2, "NieUdaloSieOdczytacModeluOIdentyfikatorzeZSerwera", 2, "Access") : Blad(k, n, "NieZnalezionoSkoroszytuONazwie", brak)), k.OpisyBledow);
		}

		[Fact]
		public void Konsolidacja_PomijaNieznaneKrokiAInnyKorzenLubBrakKrokowDajeNull()
		{
			const string zamknij = "<akcja typ=\"AkcjeKonsolidacji.Akcje.AkcjaZamknijSkoroszyt\"><lokalizacja>x</lokalizacja></akcja>";
			Assert.Null(Konsolidacja.Deserialize("<skrypt>" + zamknij + "</skrypt>"));
			Assert.Null(Konsolidacja.Deserialize("<konsolidacja><akcja typ=\"Inna\" /></konsolidacja>"));
			var k = Konsolidacja.Deserialize(" <Konsolidacja><akcja typ=\"Inna\" /><uwaga />" + zamknij + "</Konsolidacja>");
			Assert.Equal("OperacjaZamknijSkoroszyt", Assert.Single(k.Operacje).GetType().Name);
		}

		[Fact]
		public void Konsolidacja_CzytaSkryptZDeklaracjaXml()
		{
			var k = Konsolidacja.Deserialize("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + Skrypt(new AkcjaZamknijSkoroszyt("x")));
			Assert.Equal("OperacjaZamknijSkoroszyt", Assert.Single(k.Operacje).GetType().Name);
		}

		[Fact]
		public void Konsolidacja_KrokiNaOtwartymSkoroszycieSprawdzajaJegoMapowaniaNaModele()
		{
			string plik = ZapiszNowySkoroszyt(".xlsx", out object wb);
			MenadzerDanychSkoroszytu.Instance.Odczytaj(wb).DodajZmapowanyMireMex("h1", new ZmapowanyMireMex(new global::MireMex.Model.Serwery.SerwerDanychMsAccess("Access", @"C:\dane\model.mdb"), null, 1, "Model 1", "", "h1"));
			var k = Konsolidacja.Deserialize(Skrypt(new AkcjaPobierzDaneDoSkoroszytu(plik, Modele(1)), new AkcjaZapiszDaneZeSkoroszytu(plik, Modele(2)),
				Iteracja(plik, "h1", 1), Iteracja(plik, "h1", 2), Iteracja(plik, "h2", 1),
				new AkcjaPrzeliczSkoroszyt(new List<string> { plik }), new AkcjaPublikujSkoroszyt(new List<string> { plik }), new AkcjaZamknijSkoroszyt(plik)));
			Assert.False(k.SprawdzPoprawnosc());
			Assert.Equal(new[] {
				Blad(k, 2, "SkoroszytNieJestZmapowanyNaModel", plik, 2, "Access"),
				Blad(k, 3, "BrakAtrybutuWymiaruLubNieJestOnGlobalny", "region"),
				Blad(k, 4, "MapowanieOPodanymKluczuNaInnyModel", "h1"),
				Blad(k, 5, "BrakMapowaniaOPodanymUnikalnymKluczu", "h2") }, k.OpisyBledow);
			R.InvokeMethod(wb, "Close", false);
		}

		[Fact]
		public void Konsolidacja_OtwartySkryptXksJestCzytanySprawdzanyIWykonywany()
		{
			string plik = ZapiszNowySkoroszyt(".xlsx", out object wb);
			string skrypt = ZapiszNowySkoroszyt(".xks", out object wbSkryptu);
			File.WriteAllText(skrypt, Skrypt(new AkcjaZamknijSkoroszyt(plik + ".brak")));
			Assert.True(new Konsolidacja().PrzetworzSkoroszyt(wbSkryptu, out Exception blad));
			Assert.StartsWith("Sprawdzanie poprawności skryptu konsolidacji zakończyło się wykryciem następujących błędów:", blad.Message);

			skrypt = ZapiszNowySkoroszyt(".xks", out wbSkryptu);
			File.WriteAllText(skrypt, Skrypt(new AkcjaZamknijSkoroszyt(plik)));
			Assert.True(new Konsolidacja().PrzetworzSkoroszyt(wbSkryptu, out blad));
			Assert.Null(blad);
			Assert.DoesNotContain(ModulStartowy.Connector.GetOpenedWorkBooks(), w => w == wb || w == wbSkryptu);
			Assert.False(new Konsolidacja().PrzetworzSkoroszyt(skoroszyt, out blad));
		}
	}
}
