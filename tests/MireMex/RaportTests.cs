using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.Serwery;
using MireMex.Model.Struktura;
using MireMex.Model.Zrodla;
using Xunit;
using MenadzerLicencji = global::Licencja.MenadzerLicencji;
using ModulStartowy = global::MireMex.ModulStartowy;
using Host = global::ExcelHost.Program;
using R = Lib.Reflection;

namespace Tests.MireMex
{
	/// <summary>
	/// Kreator raportów w zastępczym Excelu przez stubs/ExcelHost (licencja zarejestrowana w teście):
	/// wstawienie tabeli przestawnej oraz jej zamiana na raport, raport ZMIARA i plan.
	/// </summary>
	public class RaportTests : IDisposable
	{
		readonly global::Licencja.Licencja poprzednia = MenadzerLicencji.Instance.Licencja;
		readonly Excel.Application excel = new Excel.Application();
		ModulStartowy dodatek;
		readonly List<string> bledy = new List<string>();

		public RaportTests()
		{
			MenadzerLicencji.Instance.Licencja = new global::Licencja.Licencja(true, global::Licencja.Rodzaj.XAE, "Enterprise", "Firma", "", DateTime.MinValue);
			OknaModalne.Zamykaj(() => dodatek = Host.Uruchom(excel));
			ModulStartowy.Connector.OnError += (typ, wpis, ex) => bledy.Add(wpis);
		}

		public void Dispose()
		{
			MenadzerLicencji.Instance.Licencja = poprzednia;
		}

		/// <summary>Klika kontrolkę wstążki; okno, które otworzy, dostaje wOknie, a okna modalne są zamykane i zwracane.</summary>
		List<string> Kliknij(string id, Action<Form> wOknie = null)
		{
			var timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.Modal).ToList().ForEach(f => wOknie?.Invoke(f));
			timer.Start();
			try { return OknaModalne.Zamykaj(() => Host.Kliknij(dodatek, id)); }
			finally { timer.Dispose(); }
		}

		object Komorka(string adres, string wlasciwosc = "Formula") => R.GetProperty(R.GetProperty(excel.ActiveSheet, "Range", adres), wlasciwosc);

		[Fact]
		public void WstawTabele_StawiaTabelePrzestawnaZrodlaWAktywnejKomorce()
		{
			object skoroszyt = R.InvokeMethod(excel.Workbooks, "Add");
			var zrodlo = new ZrodloKostek("Kostka", new SerwerKostekAnalysisServices("olap", "olap01", new global::Serwery.SerwerKostekAnalysisServicesAutoryzacja(global::Serwery.TypAutoryzacjiOLAP.taInnyUzytkownik, "jan", "haslo")), "fin", "Obroty");
			// Źródło z konfiguracji lokalnej: kreator dopisuje je do źródeł skoroszytu.
			MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(zrodlo);
			R.InvokeMethod(R.GetProperty(excel.ActiveSheet, "Range", "C5"), "Select");

			Assert.Empty(Kliknij("menuButtonKreatorRaportowWstawTabele", okno =>
			{
				var lista = (System.Windows.Forms.ListBox)okno.Controls.Find("lbxListaZrodel", true).Single();
				lista.SelectedItem = lista.Items.Cast<IZrodlo>().Single(z => z.NazwaZrodla == "Kostka");
				((Button)okno.Controls.Find("bWybierz", true).Single()).PerformClick();
			}));
			MenadzerKonfiguracji.Instance.UsunLokalneZrodlo(zrodlo);

			var tabela = ModulStartowy.Connector.PobierzTabelePrzestawnaSkoroszytu(skoroszyt, "OLAP|Kostka");
			Assert.Equal("OLEDB;" + zrodlo.ConnectionString, tabela.ConnectionString);
			Assert.Equal("Obroty", tabela.CommandText);
			Assert.Equal("$C$5", R.GetProperty(R.GetProperty(tabela.PivotTable, "TableRange1"), "Address"));

			// Wstawiacz funkcji wpisuje formułę do aktywnej komórki i otwiera okno argumentów Excela.
			R.InvokeMethod(R.GetProperty(excel.ActiveSheet, "Range", "E9"), "Select");
			bledy.Clear();
			Kliknij("menuButtonFunkcjaFk");
			Assert.Equal("=FK()", Komorka("E9"));
			Assert.Empty(bledy);

			// Po zapisie i ponownym otwarciu skoroszyt zna źródło wstawionej tabeli.
			string plik = Path.Combine(Path.GetTempPath(), "Tabela" + Guid.NewGuid().ToString("N") + ".xls");
			R.InvokeMethod(skoroszyt, "SaveAs", plik);
			R.InvokeMethod(skoroszyt, "Close");
			skoroszyt = R.InvokeMethod(excel.Workbooks, "Open", plik);
			try { Assert.True(MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszyt).ListaZrodel.ContainsKey(zrodlo.NazwaUniq)); }
			finally { R.InvokeMethod(skoroszyt, "Close"); File.Delete(plik); }
		}

		/// <summary>Otwiera skoroszyt z tabelą przestawną modelu "Model" (TabelaPrzestawna.xml), którego źródło zna skoroszyt.</summary>
		object OtworzTabele([CallerFilePath] string plikTestu = "")
		{
			object skoroszyt = R.InvokeMethod(excel.Workbooks, "Open", Path.Combine(Path.GetDirectoryName(plikTestu), "TabelaPrzestawna.xml"));
			var serwer = (ISerwerDanych)new SerwerModelu(typeof(ISerwerDanych)).GetTransparentProxy();
			MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszyt).ListaZrodel["model"] = new ZrodloModel(7, "Model", true, serwer, null, "Model", "Model", "_dane", "Model");
			return skoroszyt;
		}

		[Fact]
		public void ZamienNaRaport_WpisujeFormulyElementIMiarae()
		{
			OtworzTabele();
			Assert.Empty(Kliknij("menuButtonKreatorRaportowZmienTabeleNaRaport"));
			Assert.Equal("=ELEMENT(\"Model\";\"[Region].[Region].&[Pomorze]\")", Komorka("B1"));
			Assert.Equal(string.Format("=ELEMENT(\"Model\"{0}\"[Czas].[Rok].&[2022]\"{0}0)", global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY), Komorka("A4"));
			Assert.Equal("=MIARAE(\"Model\";\"Kwota\";$B$1;$A4)", Komorka("B4"));
			Assert.Equal("=MIARAE(\"Model\";\"Ilosc\";$B$1;$A5)", Komorka("C5"));
		}

		[Fact]
		public void ZamienNaRaportZmiara_WpisujeFormulyZmiara()
		{
			OtworzTabele();
			Assert.Empty(Kliknij("menuButtonKreatorRaportowZmienTabeleNaRaportZMIARA"));
			Assert.Equal("=ZMIARA(\"Model\";\"Kwota\";\"\";\"Region\";$B$1;\"Rok\";\"2022\")", Komorka("B4"));
		}

		[Fact]
		public void ZamienNaPlan_ZachowujeWartosciIRejestrujeMapowanie()
		{
			object skoroszyt = OtworzTabele();
			Assert.Empty(Kliknij("menuButtonKreatorRaportowZmienTabeleNaPlan"));
			Assert.Equal(120d, Komorka("B4", "Value"));
			Assert.NotEmpty(Assert.Single(MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszyt).ListaMapowan).ListaAtrybutowWymiarow);
		}

		/// <summary>Serwer danych przechowujący model "Model" (Region, Czas.Rok; miary Kwota, Ilosc): łączy się zawsze, inne wywołania dają wartości domyślne.</summary>
		class SerwerModelu : RealProxy
		{
			public SerwerModelu(Type typ) : base(typ) { }

			public override IMessage Invoke(IMessage wiadomosc)
			{
				var wywolanie = (IMethodCallMessage)wiadomosc;
				var typ = ((MethodInfo)wywolanie.MethodBase).ReturnType;
				object wynik = wywolanie.MethodName == "get_Instance" ? new SerwerModelu(typeof(IMenadzerDanych)).GetTransparentProxy()
					: wywolanie.MethodName == "PobierzModel" ? Model()
					: typ == typeof(bool) ? true
					: typ.IsValueType && typ != typeof(void) ? Activator.CreateInstance(typ) : null;
				return new ReturnMessage(wynik, null, 0, wywolanie.LogicalCallContext, wywolanie);
			}

			static DataTable Model()
			{
				var model = new global::MireMex.Model.Model(7, int.MinValue, "Model", "", true) { ModelBiznesowyNiewykorzystywany = true };
				model.SerwerDanych = new SerwerDanychMsSQL("sql", "srv01", new global::Serwery.SerwerDanychMsSQLAutoryzacja(global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows, null, null));
				foreach (var nazwy in new[] { new[] { "Region", "Region" }, new[] { "Czas", "Rok" } })
				{
					var wymiar = new Wymiar(model, nazwy[0], "", false);
					wymiar.AtrybutWymiaru = new AtrybutWymiaru(model, wymiar, nazwy[1], TypWartosci.twTekst, false, false);
					model.Wymiary.Add(wymiar);
				}
				model.Miary.Add(new Measure(model, TypWartosci.twLiczba, TypAgregacjiMiary.Sum, "Kwota", ""));
				model.Miary.Add(new Measure(model, TypWartosci.twLiczba, TypAgregacjiMiary.Sum, "Ilosc", ""));
				var tabela = new DataTable();
				foreach (var kolumna in new[] { "id", "model_id", "nazwa", "opisUzytkownika", "opublikowany", "dane" })
					tabela.Columns.Add(kolumna);
				tabela.Rows.Add(7, int.MinValue, "Model", "", true, model.Serialize().OuterXml);
				return tabela;
			}
		}
	}
}
