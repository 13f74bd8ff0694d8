using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Lib.Serializer;
using Serwery;
using Xunit;

namespace Tests.Serwery
{
	public class SerweryTests
	{
		[Fact]
		public void KazdyRodzajSerweraPrzechodziPrzezXml()
		{
			var serwery = new ISerwer[]
			{
				new SerwerDanychMsAccess("Access", @"C:\Dane\Baza.mdb"),
				new SerwerDanychMsSQL("SQL", @"srv\inst", new SerwerDanychMsSQLAutoryzacja(TypAutoryzacjiSQL.taAutoryzacjaSQL, "jan", "ta;jne")),
				new SerwerKostekAnalysisServices("AS", "olap01", new SerwerKostekAnalysisServicesAutoryzacja(TypAutoryzacjiOLAP.taInnyUzytkownik, "anna", "h@slo")),
				new SerwerKostekLocalCube("Kostka", @"C:\Kostki\Sprzedaz.cub"),
			};
			foreach (var serwer in serwery)
			{
				var doc = new XmlSerializer();
				XmlNode node = doc.CreateNode(null, "serwer", serwer);
				ISerwer odczytany =
					serwer is SerwerDanychMsAccess ? SerwerDanychMsAccess.Deserialize(null, doc, node) :
					serwer is SerwerDanychMsSQL ? SerwerDanychMsSQL.Deserialize(null, doc, node) :
					serwer is SerwerKostekAnalysisServices ? SerwerKostekAnalysisServices.Deserialize(null, doc, node) :
					(ISerwer)SerwerKostekLocalCube.Deserialize(null, doc, node);

				Assert.Equal(serwer.GetType().ToString(), node.Attributes["typSerwera"].Value);
				Assert.True(serwer.Porownaj(odczytany), serwer.GetType().Name);
				Assert.Equal(serwer.NazwaSerwera, odczytany.NazwaSerwera);
			}
		}

		[Theory]
		[InlineData(TypAutoryzacjiSQL.taAutoryzacjaSQL, "jan", "x", "Pooling=true;Data Source=srv;Persist Security Info=True;Initial Catalog=Baza;User ID=jan;password=x; Timeout=1800")]
		[InlineData(TypAutoryzacjiSQL.taAutoryzacjaWidows, null, null, "Pooling=true;Data Source=srv;Initial Catalog=Baza;Integrated Security=SSPI; Timeout=1800")]
		[InlineData(TypAutoryzacjiSQL.taAutoryzacjaZPytaniem, null, null, null)]
		public void UtworzConnectionStringWedlugAutoryzacji(TypAutoryzacjiSQL typ, string login, string haslo, string oczekiwany)
		{
			var serwer = new SerwerDanychMsSQL("SQL", "srv", new SerwerDanychMsSQLAutoryzacja(typ, login, haslo));

			Assert.Equal(oczekiwany, serwer.UtworzConnectionString(false, "Baza"));
		}

		[Fact]
		public void PonowienieWMinuciePoBledzieNiePrzedluzaBlokady()
		{
			// Po nieudanym połączeniu Polacz przez minutę odmawia bez próby; odmowy liczą się od tej chwili, nie od ostatniego wywołania.
			var sql = new SerwerDanychMsSQL("SQL", "srv", new SerwerDanychMsSQLAutoryzacja(TypAutoryzacjiSQL.taAutoryzacjaWidows, null, null));
			var access = new SerwerDanychMsAccess("Access", @"C:\Dane\Baza.mdb");
			var blad = DateTime.Now.AddSeconds(-30);
			Func<object, FieldInfo> pole = s => s.GetType().GetField("_ostatniaBlednaProbaPolaczenia", BindingFlags.Instance | BindingFlags.NonPublic);
			pole(sql).SetValue(sql, blad);
			pole(access).SetValue(access, blad);

			Assert.False(sql.Polacz("Baza"));
			Assert.False(access.Polacz("Baza"));
			Assert.Equal(blad, pole(sql).GetValue(sql));
			Assert.Equal(blad, pole(access).GetValue(access));
		}

		class Serwer : ISerwer
		{
			public int Rozlaczenia;
			public string NazwaSerwera { get; set; }
			public void Aktualizuj(ISerwer serwer) { }
			public bool Porownaj(ISerwer serwer) { return false; }
			public ISerwer Klonuj() { return this; }
			public void Rozlacz()
			{
				Rozlaczenia++;
				MenadzerPolaczen.Instance.NawiazanePolaczenia.Remove(this);
			}
		}

		[Fact]
		public void MenadzerPolaczenZamykaWszystkieNawiazane()
		{
			var a = new Serwer();
			var b = new Serwer();
			MenadzerPolaczen.Instance.NawiazanePolaczenia.Add(a);
			MenadzerPolaczen.Instance.NawiazanePolaczenia.Add(b);

			MenadzerPolaczen.Instance.ZamknijWszystkiePolaczenia();

			Assert.Equal(1, a.Rozlaczenia);
			Assert.Equal(1, b.Rozlaczenia);
			Assert.Empty(MenadzerPolaczen.Instance.NawiazanePolaczenia);
		}
	}
}
