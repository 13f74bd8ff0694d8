using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Aga.Controls.Tree;
using ExcelHost;
using MireMex.BuforStruktury.Obiekty;
using MireMex.Managers;
using MireMex.Model.Zrodla;
using Xunit;
using Bufor = MireMex.BuforStruktury.BuforStruktury;
using MenadzerLicencji = global::Licencja.MenadzerLicencji;
using M = global::MireMex.Model;
using ModulStartowy = global::MireMex.ModulStartowy;
using R = global::Lib.Reflection;

namespace Tests.MireMex
{
	/// <summary>
	/// Zadania dodatku uruchomionego w zastępczym Excelu z zarejestrowaną licencją (tak jak stubs/ExcelHost).
	/// </summary>
	public class ZadaniaDodatkuTests : IDisposable
	{
		readonly global::Licencja.Licencja poprzednia = MenadzerLicencji.Instance.Licencja;
		readonly Excel.Application excel = new Excel.Application();
		ModulStartowy dodatek;

		public ZadaniaDodatkuTests()
		{
			var kultura = Thread.CurrentThread.CurrentCulture;
			MenadzerLicencji.Instance.Licencja = new global::Licencja.Licencja(true, global::Licencja.Rodzaj.XAE, "Enterprise", "Firma", "", DateTime.MinValue);
			OknaModalne.Zamykaj(() => dodatek = Program.Uruchom(excel));
			Thread.CurrentThread.CurrentCulture = kultura;
		}

		public void Dispose() { MenadzerLicencji.Instance.Licencja = poprzednia; }

		static M.Serwery.SerwerKostekAnalysisServices SerwerOlap() => new M.Serwery.SerwerKostekAnalysisServices("olap", "olap01", new global::Serwery.SerwerKostekAnalysisServicesAutoryzacja(global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaWidows, null, null));

		static Node Wezel(System.Collections.Generic.IEnumerable<Node> wezly, string tekst) => wezly.Select(n => n.Text == tekst ? n : Wezel(n.Nodes, tekst)).FirstOrDefault(n => n != null);

		[Fact]
		public void PasekFiltru_WybranaWartoscZostajeZapisanaIXFILTRJaZwraca()
		{
			var kostka = new Kostka("Obroty");
			var wymiar = new Wymiar("okres") { Kostka = kostka, Zaladowany = true };
			var h = new Hierarchia("Okres", "[Okres]") { Wymiar = wymiar };
			wymiar.Hierarchie.Add(h);
			kostka.Wymiary.Add(wymiar);
			Func<global::Common.INode<Obiekt>, string, global::Common.INode<Obiekt>> dodaj = (rodzic, nazwa) =>
				rodzic.AddChild(new Obiekt(nazwa) { NazwaUnikalna = (rodzic.Data?.NazwaUnikalna ?? "[Okres]") + ".&[" + nazwa + "]", NazwaWyswietlana = nazwa, Hierarchia = h, ZaladowanoDzieci = true });
			var r2022 = dodaj(h.DrzewoObiektow.Root, "2022");
			var styczen = dodaj(r2022, "01");
			var kowalski = dodaj(styczen, "Kowalski");
			var luty = dodaj(dodaj(h.DrzewoObiektow.Root, "2023"), "02");
			dodaj(luty, "Nowak");
			dodaj(luty, "Kowalski");
			Bufor.Kostki["olap01~;~fin~;~obroty"] = kostka;
			try
			{
				R.InvokeMethod(excel.Workbooks, "Add");
				var filtr = new M.Filtr("Okres", new ZrodloKostek("Kostka", SerwerOlap(), "fin", "Obroty"), "[Okres]", null, null, M.SposobWizualizacji.Plaski,
					new[] { r2022.Data, styczen.Data, kowalski.Data }.ToList(), 3);
				Assert.True(MenadzerFiltrow.Instancja.DodajFiltr(filtr));
				MenadzerFiltrow.Instancja.UtworzPasekFiltru(filtr);
				MenadzerFiltrow.Instancja.OdswiezPasekFiltru(filtr);
				var pasek = (Excel.CommandBar)R.GetItem(excel.CommandBars, "Okres");
				// =XFILTR(A1;B1;C1) w arkuszu: nazwa filtru, poziom i przesunięcie 0 z komórek.
				object arkusz = R.GetProperty(excel, "ActiveSheet");
				Func<string, object, object> komorka = (adres, wartosc) => { object k = R.GetProperty(arkusz, "Range", adres); R.SetProperty(k, "Value", wartosc); return k; };
				object nazwa = komorka("A1", "Okres"), przesuniecie = komorka("C1", 0d);

				// Wybór w liście paska, jak robi to użytkownik (Excel zgłasza Change listy): poziomy niżej wypełniają się od wybranej wartości.
				foreach (var (poziom, wartosc, oczekiwane) in new[] { (0, "2023", new object[] { "2023", "02", "Nowak" }), (2, "Kowalski", new object[] { "2023", "02", "Kowalski" }) })
				{
					var lista = pasek.FindControl(Type.Missing, Type.Missing, "okres|" + poziom);
					lista.Text = wartosc;
					lista.Execute();
					Assert.Equal(oczekiwane, new[] { 1d, 2d, 3d }.Select(p => new global::Ixdavel.BI().XFILTR(nazwa, komorka("B1", p), przesuniecie, Missing.Value)));
				}
			}
			finally { MenadzerFiltrow.Instancja.UsunFiltr("Okres"); Bufor.Kostki.Remove("olap01~;~fin~;~obroty"); }
		}

		[Fact]
		public void PasekFiltru_UsunietyPowstajePonownieZListami()
		{
			var filtr = new M.Filtr("Region", null, "[Region]", null, null, M.SposobWizualizacji.Plaski, new System.Collections.Generic.List<Obiekt>(), 2);
			MenadzerFiltrow.Instancja.UtworzPasekFiltru(filtr);
			MenadzerFiltrow.Instancja.UsunPasekFiltru(filtr);
			MenadzerFiltrow.Instancja.UtworzPasekFiltru(filtr);
			Assert.Equal(3, ((Excel.CommandBar)R.GetItem(excel.CommandBars, "Region")).Controls.Count);
		}

		[Fact]
		public void XFILTR_PoziomBezWybranejWartosciDajeKomunikatBrakuWartosci()
		{
			R.InvokeMethod(excel.Workbooks, "Add");
			object arkusz = R.GetProperty(excel, "ActiveSheet");
			Func<string, object, object> komorka = (adres, wartosc) => { object k = R.GetProperty(arkusz, "Range", adres); R.SetProperty(k, "Value", wartosc); return k; };
			var filtr = new M.Filtr("Rok", null, "[Rok]", null, null, M.SposobWizualizacji.Plaski, new System.Collections.Generic.List<Obiekt> { new Obiekt("2022") { NazwaWyswietlana = "2022" }, null }, 2);
			Assert.True(MenadzerFiltrow.Instancja.DodajFiltr(filtr));
			try { Assert.Equal(global::Ixdavel.BI.Lang.GetMsg("NieWybranoWartosci"), new global::Ixdavel.BI().XFILTR(komorka("A1", "Rok"), komorka("B1", 2d), komorka("C1", 0d), Missing.Value));
				// =XFILTR("Rok";1): nazwa wpisana wprost, przesunięcie i separator pominięte.
				Assert.Equal("2022", new global::Ixdavel.BI().XFILTR("Rok", 1d, Missing.Value, Missing.Value)); }
			finally { MenadzerFiltrow.Instancja.UsunFiltr("Rok"); }
		}

		[Fact]
		public void WlasciwosciSkoroszytu_UsunieteZrodloNieWracaPoZapisieIPonownymOtwarciu()
		{
			string plik = Path.Combine(Path.GetTempPath(), "Zrodla" + Guid.NewGuid().ToString("N") + ".xls");
			object wb = R.InvokeMethod(excel.Workbooks, "Add");
			var dane = MenadzerDanychSkoroszytu.Instance.Odczytaj(wb);
			dane.ListaZrodel["fk"] = new ZrodloDanych("FK", new M.Serwery.SerwerDanychMsSQL("sql", "srv01", new global::Serwery.SerwerDanychMsSQLAutoryzacja(global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows, null, null)), "fin", "obroty");
			dane.DokonanoZmian = true;
			Func<object, object> zapiszIOtworz = skoroszyt =>
			{
				R.InvokeMethod(skoroszyt, "SaveAs", plik);
				R.InvokeMethod(skoroszyt, "Close");
				return R.InvokeMethod(excel.Workbooks, "Open", plik);
			};
			wb = zapiszIOtworz(wb);
			try
			{
				Assert.True(MenadzerDanychSkoroszytu.Instance.Odczytaj(wb).ListaZrodel.ContainsKey("fk"));

				dodatek.RibbonButtonClick(new KontrolkaWstazki("menuButtonWlasciwosciSkoroszytu"));
				var okno = Application.OpenForms.OfType<global::MireMex.Dialogs.WlasciwosciSkoroszytu>().Single();
				var drzewo = (TreeViewAdv)okno.Controls.Find("tvKonfiguracja", true).Single();
				drzewo.SelectedNode = Wezel(((TreeModel)drzewo.Model).Nodes, "FK").AdvNode;
				((Button)okno.Controls.Find("bUsun", true).Single()).PerformClick();
				okno.Close();

				wb = zapiszIOtworz(wb);
				Assert.False(MenadzerDanychSkoroszytu.Instance.Odczytaj(wb).ListaZrodel.ContainsKey("fk"));
			}
			finally { R.InvokeMethod(wb, "Close"); File.Delete(plik); }
		}

		[Fact]
		public void EdytorWymiarow_AtrybutPodrzednyZnaNadrzedny()
		{
			var model = new M.Model(7, int.MinValue, "Sprzedaż", "", false);
			var wymiar = new M.Wymiar(model, "Region", "", false);
			var region = wymiar.AtrybutWymiaru = new M.AtrybutWymiaru(model, wymiar, "Region", M.Struktura.TypWartosci.twTekst, false, false);
			model.Wymiary.Add(wymiar);
			var okno = new Form();
			var edytor = new M.Struktura.Wymiary.EdytorWymiarowModelu();
			okno.Controls.Add(edytor);
			okno.Show();
			try
			{
				edytor.Init(model);
				var drzewo = (TreeViewAdv)edytor.Controls.Find("tvWymiary", true).Single();
				drzewo.SelectedNode = Wezel(((TreeModel)drzewo.Model).Nodes, "Region").AdvNode;

				// Okno atrybutu: nazwa Miasto i "Dodaj".
				var timer = new System.Windows.Forms.Timer { Interval = 200 };
				timer.Tick += (s, e) =>
				{
					var dialog = Application.OpenForms.OfType<global::MireMex.Dialogs.DodajEdytujAtrybutWymiaru>().SingleOrDefault();
					if (dialog == null) return;
					dialog.Controls["tbNazwa"].Text = "Miasto";
					((Button)dialog.Controls["bDodaj"]).PerformClick();
				};
				timer.Start();
				try { typeof(M.Struktura.Wymiary.EdytorWymiarowModelu).GetMethod("bwDrzewo_DodajPodrzedny_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(edytor, new object[] { null, EventArgs.Empty }); }
				finally { timer.Dispose(); }

				Assert.Equal("Miasto", region.AtrybutPodrzedny.Nazwa);
				Assert.Same(region, region.AtrybutPodrzedny.AtrybutNadrzedny);
			}
			finally { okno.Dispose(); }
		}

		[Fact]
		public void ElementTabeliPrzestawnej_OdznaczeniePierwszejMiaryZostawiaPozostale()
		{
			var model = new M.Model(7, int.MinValue, "Sprzedaż", "", false);
			var miary = new[] { "Kwota", "Ilosc", "Rabat" }.Select(n => new M.Measure(model, M.Struktura.TypWartosci.twLiczba, M.Struktura.TypAgregacjiMiary.Count, n, "")).ToList();
			var element = new global::MireMex.Kontrolki.szPivotPanelElement(global::MireMex.Kontrolki.szPivotPanelElement.PivotPanelElementType.ppetMiary, "Miary", miary);
			element.RefreshFilter();
			var lista = (global::PresentationControls.CheckBoxComboBox)element.Controls.Find("cbListaWartosci", true).Single();

			// Pozycja 0 to ukryta pozycja listy, 1 to "Wszystkie", miary od 2.
			lista.CheckBoxItems[2].Checked = false;
			Assert.Equal(miary.Skip(1), element.GetValues(null));
			Assert.False(lista.CheckBoxItems[1].Checked);
			lista.CheckBoxItems[1].Checked = true;
			Assert.Equal(miary, element.GetValues(null));
		}

		[Fact]
		public void WymiarCzasu_LogistycznyOd1StyczniaWTygodniu53MaTygodnieOdPierwszego()
		{
			var okno = new M.Struktura.Wymiary.DodajEdytujWymiarCzasu(new System.Collections.Generic.List<string>());
			try
			{
				((RadioButton)okno.Controls.Find("rbLogistyczny", true).Single()).Checked = true;
				((DateTimePicker)okno.Controls.Find("dtpOd", true).Single()).Value = new DateTime(2021, 1, 1);
				((DateTimePicker)okno.Controls.Find("dtpDo", true).Single()).Value = new DateTime(2021, 3, 31);
				var wartosci = new System.Collections.Generic.List<M.WartoscAtrybutuWymiaru>();
				okno.DodajWartosciAtrybutowWymiarow(new System.Collections.Generic.List<M.Struktura.KreatorBazyDanych.Operacje.IOperacja>(), null, wartosci);
				Assert.Equal(Enumerable.Range(1, 13).Select(t => t.ToString()), Assert.Single(wartosci).WartosciAtrybutuWymiaruPodrzedne.Select(w => w.Wartosc));
			}
			finally { okno.Dispose(); }
		}
	}
}
