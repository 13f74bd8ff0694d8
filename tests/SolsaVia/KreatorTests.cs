using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using AkcjeKonsolidacji;
using AkcjeKonsolidacji.Akcje;
using Lib.Serializer;
using SolsaVia;
using SolsaVia.Formularze;
using Xunit;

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
