using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using AkcjeKonsolidacji;
using AkcjeKonsolidacji.Akcje;
using Lib.Serializer;
using MireMex.Managers;
using MireMex.Model.DaneSkoroszytu;
using SolsaVia;
using SolsaVia.Formularze;
using Xunit;
using M = global::MireMex.Model;
using R = global::Lib.Reflection;

namespace Tests.SolsaVia
{
	public class KreatorTests
	{
		[Fact]
		public void ZapisanySkryptCzytaAkcjeKonsolidacji()
		{
			var zadanie = new IxdavelZadanie("");
			zadanie.DodajTrigger(TypTriggera.Codzienny, new DateTime(2030, 1, 2, 6, 0, 0), StanTriggera.Aktywny,
				new Dictionary<string, List<string>> { { "Dni", new List<string> { "2" } } });
			var akcje = new Akcja[] { new AkcjaZamknijSkoroszyt(@"C:\a.xlsx"), new AkcjaPrzeliczSkoroszyt(new List<string> { @"C:\b.xlsx" }) };
			string plik = Path.GetTempFileName();

			UruchomKreator.UtworzSkrypt(akcje, zadanie).Save(plik);

			var doc = new XmlSerializer();
			doc.LoadXml(File.ReadAllText(plik));
			// The add-in reads a script with exactly one top node named "konsolidacja".
			Assert.Single(doc.ChildNodes);
			Assert.Equal("konsolidacja", doc.DocumentElement.Name);
			var odczytane = doc.DocumentElement.SelectNodes("akcja").Cast<XmlNode>().Select(n => Akcja.Deserialize(doc, n));
			Assert.Equal(akcje.Select(a => a.ToString()), odczytane.Select(a => a.ToString()));
			Assert.Equal(1, new IxdavelZadanie(XElement.Parse(doc.DocumentElement["Zadanie"].OuterXml)).LiczbaTriggerow);
		}

		[Fact]
		public void EdytoryPokazujaModeleIZrodlaZapisanePrzezDodatekTylkoZWybranegoSkoroszytu()
		{
			var kultura = Thread.CurrentThread.CurrentCulture;
			var excel = new global::Excel.Application();
			typeof(global::MireMex.ModulStartowy).GetField("_connector", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, new global::ExcelConnector.ExcelConnector(global::ExcelConnector.RCNames.Pl_WK, excel));
			Thread.CurrentThread.CurrentCulture = kultura;
			var serwer = new M.Serwery.SerwerDanychMsAccess("a", @"C:\dane\MireMex.mdb");
			object wb = R.InvokeMethod(excel.Workbooks, "Add");
			MenadzerDanychSkoroszytu.Instance.Odswiez(wb);
			DaneSkoroszytu dane = MenadzerDanychSkoroszytu.Instance.Odczytaj(wb);
			dane.DodajZmapowanyMireMex("h7", new ZmapowanyMireMex(serwer, null, 7, "Sprzedaz", "", "h7"));
			dane.ListaZrodel.Add("koszty", new M.Zrodla.ZrodloModel(8, "Koszty", true, serwer, null, "", "", "", ""));
			dane.Zapisz(wb);
			string zDanymi = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls"), bezDanych = zDanymi + "x.xls";
			R.InvokeMethod(wb, "SaveAs", zDanymi);
			R.InvokeMethod(R.InvokeMethod(excel.Workbooks, "Add"), "SaveAs", bezDanych);
			R.InvokeMethod(excel, "Quit");
			MenadzerSkoroszytu.Menadzer.RejestrujObiektExcela(excel);
			Func<Form, string, string[]> lista = (f, pole) => ((CheckedListBox)f.GetType().GetField(pole, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Items.Cast<object>().Select(o => o.ToString()).ToArray();

			Assert.Equal(new[] { "Sprzedaz na a" }, lista(new EdytorAkcjiPobierzDaneDoSkoroszytu(new AkcjaPobierzDaneDoSkoroszytu(zDanymi, new List<LokalizacjaModelu>())), "clbModeleSkoroszytu"));
			Assert.Equal(new[] { "Koszty na a" }, lista(new EdytorAkcjiPrzeliczKostkiXelfinowe(new AkcjaPrzeliczKostkiXelfinowe(zDanymi, new List<LokalizacjaModelu>())), "clbKostkiSkoroszytu"));
			// Skoroszyt bez danych dodatku nie pokazuje modeli poprzednio czytanego.
			Assert.Empty(lista(new EdytorAkcjiPobierzDaneDoSkoroszytu(new AkcjaPobierzDaneDoSkoroszytu(bezDanych, new List<LokalizacjaModelu>())), "clbModeleSkoroszytu"));
			File.Delete(zDanymi);
			File.Delete(bezDanych);
		}

		[Fact]
		public void SkoroszytJuzOtwartyPodanyPelnaSciezkaZostajeOtwartyPoOdczycie()
		{
			var excel = new global::Excel.Application();
			string plik = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
			R.InvokeMethod(R.InvokeMethod(excel.Workbooks, "Add"), "SaveAs", plik);
			MenadzerSkoroszytu.Menadzer.RejestrujObiektExcela(excel);

			MenadzerSkoroszytu.Menadzer.OdczytajDaneSkoroszytu(plik);

			Assert.Equal(1, Convert.ToInt32(R.GetProperty(excel.Workbooks, "Count")));
			File.Delete(plik);
		}

		[Fact]
		public void NieudanyOdczytSkoroszytuZwracaNull()
		{
			MenadzerSkoroszytu.Menadzer.RejestrujObiektExcela(new global::Excel.Application());

			Assert.Null(MenadzerSkoroszytu.Menadzer.OdczytajDaneSkoroszytu(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls")));
		}

		[Fact]
		public void IdUsunietegoTriggeraPonizejNajwyzszegoNieWraca()
		{
			var zadanie = new IxdavelZadanie("5");
			var atrybuty = new Dictionary<string, List<string>>();
			zadanie.DodajTrigger(TypTriggera.Jednorazowy, DateTime.Now, StanTriggera.Aktywny, atrybuty);
			zadanie.DodajTrigger(TypTriggera.Jednorazowy, DateTime.Now, StanTriggera.Aktywny, atrybuty);
			zadanie.UsunTrigger(1);

			Assert.Equal(3, zadanie.DodajTrigger(TypTriggera.Jednorazowy, DateTime.Now, StanTriggera.Aktywny, atrybuty));
		}

		[Fact]
		public void EdytorBezZaznaczonegoModeluPokazujeBladINieZamykaSie()
		{
			var edytor = new EdytorAkcjiPobierzDaneDoSkoroszytu { DialogResult = DialogResult.OK };
			MethodInfo zapisz = typeof(EdytorAkcjiPobierzDaneDoSkoroszytu).GetMethod("btZapisz_Click", BindingFlags.NonPublic | BindingFlags.Instance);

			var okna = OknaModalne.Zamykaj(() => zapisz.Invoke(edytor, new object[] { null, EventArgs.Empty }));

			Assert.Contains(okna, t => t.Contains("Należy wskazać przynajmniej jedno źródło"));
			Assert.Equal(DialogResult.None, edytor.DialogResult);
		}
	}
}
