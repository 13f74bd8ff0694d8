using System.Collections.Generic;
using System.Xml;
using AkcjeKonsolidacji;
using AkcjeKonsolidacji.Akcje;
using Lib.Serializer;
using Serwery;
using Xunit;

namespace Tests.AkcjeKonsolidacji
{
	public class AkcjeTests
	{
		static LokalizacjaModelu Sql(int id) => new LokalizacjaModelu(new SerwerDanychMsSQL("Serwer SQL", "sql01", new SerwerDanychMsSQLAutoryzacja(TypAutoryzacjiSQL.taAutoryzacjaSQL, "u", "h")), id, "Model " + id);
		static LokalizacjaModelu Access() => new LokalizacjaModelu(new SerwerDanychMsAccess("Access", @"C:\dane\model.mdb"), 7, "Model Access");

		public static IEnumerable<object[]> Akcje() => new[]
		{
			new object[] { new AkcjaPobierzDaneDoSkoroszytu(@"C:\a.xlsx", new List<LokalizacjaModelu> { Sql(1), Access() }) },
			new object[] { new AkcjaPrzeliczKostkiXelfinowe(@"C:\b.xlsx", new List<LokalizacjaModelu> { Sql(2) }) },
			new object[] { new AkcjaPrzeliczKostkiXelfinowe(new List<LokalizacjaModelu> { Access() }) },
			new object[] { new AkcjaPrzeliczanieIteracyjne(AkcjaPrzeliczanieIteracyjne.TypZapisywaniaDanych.Arkusze, @"C:\c.xlsx", "klucz", Sql(3), "Region",
				new List<Dictionary<int, string>> { new Dictionary<int, string> { { 0, "PL" }, { 1, "EU" } } }, new List<string> { "Arkusz1" }) },
			new object[] { new AkcjaPrzeliczSkoroszyt(new List<string> { @"C:\d.xlsx", @"C:\e.xlsx" }) },
			new object[] { new AkcjaPublikujSkoroszyt(new List<string> { @"C:\f.xlsx" }) },
			new object[] { new AkcjaUruchomianieProcesowETL("Wtyczka", "Proces", "tag", "<x/>") },
			new object[] { new AkcjaZamknijSkoroszyt(@"C:\g.xlsx") },
			new object[] { new AkcjaZapiszDaneZeSkoroszytu(@"C:\h.xlsx", new List<LokalizacjaModelu> { Sql(4) }) },
		};

		static string Xml(Akcja akcja)
		{
			var doc = new XmlSerializer();
			akcja.Serialize(doc, doc.CreateNode(null, "akcja"));
			return doc.OuterXml;
		}

		[Theory, MemberData(nameof(Akcje))]
		public void AkcjaPoZapisieIOdczycieJestTaSama(Akcja akcja)
		{
			var doc = new XmlSerializer();
			doc.LoadXml(Xml(akcja));

			Akcja odczytana = Akcja.Deserialize(doc, doc.DocumentElement);

			Assert.IsType(akcja.GetType(), odczytana);
			Assert.Equal(Xml(akcja), Xml(odczytana));
			Assert.Equal(akcja.ToString(), odczytana.ToString());
		}

		[Fact]
		public void NieznanyTypAkcjiDajeNull()
		{
			var doc = new XmlSerializer();
			doc.LoadXml("<akcja typ=\"AkcjeKonsolidacji.Akcje.Inna\" />");
			Assert.Null(Akcja.Deserialize(doc, doc.DocumentElement));
		}

		[Fact]
		public void SerwerZapisanyPodDawnaNazwaTypuWczytujeSie()
		{
			var doc = new XmlSerializer();
			ISerwerDanych serwer = Sql(1).SerwerDanych;
			XmlNode node = doc.CreateNode(null, "serwerDanych", serwer);
			node.Attributes["typSerwera"].Value = "MireMex.Model.SerwerDanychMsSQL";

			Assert.True(serwer.Porownaj(LokalizacjaModelu.DeserializeSerwerDanych(doc, node)));
		}
	}
}
