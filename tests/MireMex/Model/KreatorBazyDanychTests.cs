using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MireMex.Model.Struktura;
using MireMex.Model.Struktura.KreatorBazyDanych;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;
using Xunit;
using M = global::MireMex.Model;
using Log = global::Lib.Log;

namespace Tests.MireMex.Model
{
	/// <summary>
	/// DDL i DML kreatora bazy MS SQL. WykonajOperacje łączy się z serwerem przed wykonaniem operacji, więc test
	/// wywołuje metodę kreatora obsługującą operację (o nazwie jej TAG). Bez połączenia każde polecenie, które kreator
	/// przekazuje do ExecuteNonQuery serwera, trafia wraz z treścią do logu (Lib.Log) – stamtąd test je odczytuje.
	/// </summary>
	public class KreatorBazyDanychTests
	{
		private const string Dane = "[_sz_m].[dbo].[_dane]";

		private static KreatorBazyDanychMsSQL Kreator(bool bazaModelu = true) => new KreatorBazyDanychMsSQL(bazaModelu ? "_sz_m" : "MireMex",
			new M.Serwery.SerwerDanychMsSQL("s", "127.0.0.1,1", new global::Serwery.SerwerDanychMsSQLAutoryzacja(global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows, null, null)), bazaModelu);

		private static List<string> Polecenia(KreatorBazyDanychMsSQL kreator, IOperacja operacja)
		{
			Log.Plik = Path.Combine(Path.GetTempPath(), "MireMexModelTests.log");
			Log.Wyczysc();
			OknaModalne.Zamykaj(() => typeof(KreatorBazyDanychMsSQL).GetMethod(operacja.TAG, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(kreator, new object[] { operacja }));
			return Log.Pozycje.Cast<global::Lib.LogObjects.Pozycja>().Select(p => p.Tresc).Where(t => t.StartsWith("Próba wykonania zapytania (ExecuteNonQuery)"))
				.Select(t => Regex.Replace(Regex.Match(t, @"Treść zapytania: (.*?)\r?\nTreść wyjątku", RegexOptions.Singleline).Groups[1].Value, @"\s+", " ").Trim()).ToList();
		}

		private static string Tabela(string baza, string nazwa, string kolumny) => $"CREATE TABLE [{baza}].[dbo].[{nazwa}]( [id] [int] IDENTITY(1,1) NOT NULL, {kolumny}"
			+ $" CONSTRAINT [PK_{nazwa}] PRIMARY KEY CLUSTERED ( [id] ASC )WITH (PAD_INDEX = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY] ) ON [PRIMARY]";

		[Fact]
		public void AtrybutPodrzednyPrzejmujeKluczWTabeliDanychOdNadrzednegoIOddajeGoPrzyUsunieciu()
		{
			Assert.Equal(new[] { "TRUNCATE TABLE " + Dane, "ALTER TABLE " + Dane + " DROP COLUMN [_kraj_id]",
				Tabela("_sz_m", "miasto", "[_kraj_id] [int] NOT NULL, [wartosc] [nvarchar] (128) NOT NULL, [sort] [int] NOT NULL,"),
				"ALTER TABLE " + Dane + " ADD [_miasto_id] [int] NOT NULL" },
				Polecenia(Kreator(), new AtrybutWymiaru_Dodaj("kraj", "miasto", TypWartosci.twTekst, true)));
			Assert.Equal(new[] { "TRUNCATE TABLE " + Dane, "ALTER TABLE " + Dane + " DROP COLUMN [_miasto_id]", "DROP TABLE [_sz_m].[dbo].[miasto]",
				"ALTER TABLE " + Dane + " ADD [_kraj_id] [int] NOT NULL" }, Polecenia(Kreator(), new AtrybutWymiaru_Usun("kraj", "miasto")));
		}

		[Fact]
		public void AtrybutWRepozytoriumWspolnychWymiarowMaPrefiksIPomijaTabeleDanych()
		{
			Assert.Equal(new[] { Tabela("MireMex", "_ww_kraj", "[wartosc] [int] NOT NULL,") },
				Polecenia(Kreator(false), new AtrybutWymiaru_Dodaj(null, "kraj", TypWartosci.twLiczba, false)));
		}

		[Fact]
		public void MiaraJestKolumnaTabeliDanych()
		{
			Assert.Equal(new[] { "ALTER TABLE " + Dane + " ADD [Obrot] [money] NULL" }, Polecenia(Kreator(), new Miara_Dodaj("Obrot", TypWartosci.twMoneta)));
			Assert.Equal(new[] { "ALTER TABLE " + Dane + " DROP COLUMN [Obrot]" }, Polecenia(Kreator(), new Miara_Usun("Obrot")));
		}

		[Fact]
		public void MiaraZmienionaNaTekstowaMaKolumneODlugosciTekstu()
		{
			Assert.Equal(new[] { "ALTER TABLE " + Dane + " DROP COLUMN [Obrot]", "ALTER TABLE " + Dane + " ADD [Opis] [nvarchar] (128) NULL" },
				Polecenia(Kreator(), new Miara_Edytuj("Obrot", "Opis", TypWartosci.twMoneta, TypWartosci.twTekst)));
		}

		[Fact]
		public void WartoscPodrzednaWstawianaJestPodWartoscNadrzednaZCytowanymTekstem()
		{
			Assert.Equal(new[] { "INSERT INTO [_sz_m].[dbo].[miasto] (wartosc,[_kraj_id],sort) SELECT 'O''Brien',[_sz_m].[dbo].[kraj].id,3 FROM [_sz_m].[dbo].[kraj] WHERE [_sz_m].[dbo].[kraj].[wartosc] = 'Polska'" },
				Polecenia(Kreator(), new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii> { new SkladnikHierarchii("kraj", "Polska", TypWartosci.twTekst), new SkladnikHierarchii("miasto", "O'Brien", TypWartosci.twTekst) }, 3)));
			var usun = Polecenia(Kreator(), new WartoscAtrybutuWymiaru_Usun(new List<SkladnikHierarchii> { new SkladnikHierarchii("kraj", "Polska", TypWartosci.twTekst) }));
			Assert.StartsWith("DELETE FROM " + Dane + " WHERE [_kraj_id] = ", usun[0]);
			Assert.Equal(new[] { "DELETE FROM [_sz_m].[dbo].[kraj] WHERE wartosc = 'Polska'" }, usun.Skip(1));
		}

		[Fact]
		public void WartoscLiczbowaNiebedacaLiczbaNieTrafiaDoSql()
		{
			var blad = Record.Exception(() => Polecenia(Kreator(), new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii> { new SkladnikHierarchii("rok", "1; DROP TABLE _dane", TypWartosci.twLiczba) })));
			Assert.IsType<ArgumentException>(blad.InnerException);
			Assert.Empty(Log.Pozycje);
		}

		[Fact]
		public void IndeksyAtrybutowWymiaruUsuwaneITworzoneWTransakcji()
		{
			var wymiar = new M.Wymiar(null, "Region", "", false);
			wymiar.AtrybutWymiaru = new M.AtrybutWymiaru(null, wymiar, "Kraj", TypWartosci.twTekst, false, false);
			wymiar.AtrybutWymiaru.AtrybutPodrzedny = new M.AtrybutWymiaru(null, wymiar, "Miasto", TypWartosci.twTekst, false, false) { AtrybutNadrzedny = wymiar.AtrybutWymiaru };
			Func<IEnumerable<string>, string[]> indeksy = l => l.Select(p => Regex.Match(p, @"(DROP|CREATE) INDEX .*|BEGIN TRAN|COMMIT").Value).ToArray();
			Assert.Equal(new[] { "BEGIN TRAN", "DROP INDEX [_dane].[_dane_idx]", "DROP INDEX [Kraj].[_Kraj_idx]", "DROP INDEX [Miasto].[_Miasto_idx]", "DROP INDEX [Miasto].[_Miasto_idx_ref]", "COMMIT" },
				indeksy(Polecenia(Kreator(), new Indeksy_Usun(new List<M.Wymiar> { wymiar }))));
			// Złożony indeks _dane powstaje tylko dla wymiarów o liczebności ponad próg; bez serwera jej nie ma.
			Assert.Equal(new[] { "BEGIN TRAN", "CREATE INDEX [_Kraj_idx] ON [Kraj] (wartosc)", "CREATE INDEX [_Miasto_idx] ON [Miasto] (wartosc)", "CREATE INDEX [_Miasto_idx_ref] ON [Miasto] (_Kraj_id)", "COMMIT" },
				indeksy(Polecenia(Kreator(), new Indeksy_Utworz(new List<M.Wymiar> { wymiar }))));
		}
	}
}
