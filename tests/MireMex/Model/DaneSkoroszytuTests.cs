using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using MireMex.Managers;
using MireMex.Model.DaneSkoroszytu;
using MireMex.Model.Publikacja;
using Xunit;
using M = global::MireMex.Model;
using R = global::Lib.Reflection;

namespace Tests.MireMex.Model
{
	public class DaneSkoroszytuTests
	{
		[Fact]
		public void DaneSkoroszytuWracajaZWlasciwosciDokumentuPoPonownymOtwarciuIKolejnyZapisUsuwaPoprzednieCzesci()
		{
			var kultura = Thread.CurrentThread.CurrentCulture;
			var excel = new global::Excel.Application();
			typeof(global::MireMex.ModulStartowy).GetField("_connector", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, new global::ExcelConnector.ExcelConnector(global::ExcelConnector.RCNames.Pl_WK, excel));
			Thread.CurrentThread.CurrentCulture = kultura;
			var connector = global::MireMex.ModulStartowy.Connector;
			object wb = R.InvokeMethod(excel.Workbooks, "Add");
			string arkusz = connector.GetWorkSheetName(connector.GetWorksheets(wb)[0]);
			string opis = string.Concat(Enumerable.Range(0, 20).Select(i => Guid.NewGuid()));
			var serwer = new M.Serwery.SerwerDanychMsAccess("a", @"C:\dane\MireMex.mdb");

			MenadzerDanychSkoroszytu.Instance.Odswiez(wb);
			DaneSkoroszytu dane = MenadzerDanychSkoroszytu.Instance.Odczytaj(wb);
			dane.DomyslneZrodlo = "Sprzedaż";
			dane.OznaczKomorkiIkonaIndex = DaneSkoroszytu.IkonaWyroznieniaKomorki.ZoltaStrzalka;
			dane.FormularzeAsystentaImportu.Add(new FormularzAsystentaImportu(arkusz, new M.ModelInfo(serwer, 7, "Sprzedaż", true, false, opis)));
			dane.FormularzeAsystentaImportu.Add(new FormularzAsystentaImportu("Usunięty", new M.ModelInfo(serwer, 8, "Koszty", true, false, "")));
			dane.Zapisz(wb);
			string plik = Path.Combine(Path.GetTempPath(), "DaneSkoroszytu" + Guid.NewGuid().ToString("N") + ".xls");
			R.InvokeMethod(wb, "SaveAs", plik);
			R.InvokeMethod(wb, "Close");
			wb = R.InvokeMethod(excel.Workbooks, "Open", plik);
			File.Delete(plik);
			MenadzerDanychSkoroszytu.Instance.Odswiez(wb);
			DaneSkoroszytu kopia = MenadzerDanychSkoroszytu.Instance.Odczytaj(wb);

			Assert.NotSame(dane, kopia);
			Assert.Equal("Sprzedaż", kopia.DomyslneZrodlo);
			Assert.Equal(DaneSkoroszytu.IkonaWyroznieniaKomorki.ZoltaStrzalka, kopia.OznaczKomorkiIkonaIndex);
			// Formularz arkusza, którego nie ma w skoroszycie, nie jest zapisywany.
			var formularz = Assert.Single(kopia.FormularzeAsystentaImportu);
			Assert.Equal(new object[] { arkusz, 7, opis, typeof(M.Serwery.SerwerDanychMsAccess) },
				new object[] { formularz.NazwaArkusza, formularz.ZmapowanyModel.Identyfikator, formularz.ZmapowanyModel.OpisUzytkownika, formularz.ZmapowanyModel.SerwerDanych.GetType() });
			Assert.True(kopia.ListaWpisow.Count > 1 && kopia.ListaWpisow.Values.All(v => v.Length <= 250));

			kopia.FormularzeAsystentaImportu.Clear();
			kopia.DokonanoZmian = true;
			kopia.Zapisz(wb);
			// Zostają tylko części nowego zapisu (stare Ixdavel_2.. skleiłyby się przy odczycie z nowymi).
			Assert.Equal(kopia.ListaWpisow.Keys, connector.CustomDocumentProperties_GetList(wb).Keys);
			MenadzerDanychSkoroszytu.Instance.Odswiez(wb);
			Assert.Empty(MenadzerDanychSkoroszytu.Instance.Odczytaj(wb).FormularzeAsystentaImportu);
		}

		[Fact]
		public void ElementPublikacjiBezTrybuZapisujeSieZDanymiSkoroszytu()
		{
			// Tryb, którego nazwy nie ma w konfiguracji, wczytuje się jako null.
			var dane = new DaneSkoroszytu(null, new Dictionary<string, string>());
			dane.ListaElementowPublikacji = new List<ElementPublikacji> { new ElementPublikacji("Raport", @"C:\pub", null, Wersjonowanie.Brak, FormatPublikacji.XLS,
				false, false, false, false, false, false, false, true, true, ObszarPublikacji.Wszystko, null) };

			var kopia = DaneSkoroszytu.Deserialize(null, dane.Serialize().OuterXml, new Dictionary<string, string>());

			Assert.Equal("Raport", Assert.Single(kopia.ListaElementowPublikacji).NazwaPliku);
			Assert.Null(kopia.ListaElementowPublikacji[0].TrybPublikacji);
		}
	}
}
