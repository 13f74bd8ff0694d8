using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Lib;
using Licencja;
using Xunit;

namespace Tests.Lib
{
	public class LicencjaTests
	{
		[Fact]
		public void LicencjaPoZapisieIOdczycieMaTenSamStan()
		{
			var licencja = new global::Licencja.Licencja(true, Rodzaj.XAE, "Enterprise", "Firma", "ABCD-EFGH-IJKL-MNOP", new DateTime(2030, 5, 17));
			licencja.ListaUprawnien.Add(Uprawnienia.uUprawnienie2);
			licencja.ListaUprawnien.Add(Uprawnienia.uUprawnienie1);

			var odczytana = global::Licencja.Licencja.Deserialize(licencja.Serialize());

			Assert.Equal(licencja.ToString(), odczytana.ToString());
			Assert.True(odczytana.ProgramZarejestrowany);
			Assert.Equal(Rodzaj.XAE, odczytana.RodzajLicencji);
			Assert.Equal(new[] { Uprawnienia.uUprawnienie2, Uprawnienia.uUprawnienie1 }, odczytana.ListaUprawnien.ToArray());
		}

		[Fact]
		public void BlednyKluczJestOdrzucanyALicencjaZostajeNiezarejestrowana()
		{
			var licencja = new global::Licencja.Licencja();
			bool wynik = true;

			var okna = OknaModalne.Zamykaj(() => wynik = licencja.NowyKluczRejestracyjny("ABCD-EFGH-IJKL-MNOP"));

			Assert.False(wynik);
			Assert.False(licencja.ProgramZarejestrowany);
			Assert.Equal("", licencja.KluczRejestracyjny);
			Assert.Single(okna);
		}
	}

	public class MenadzerJezykowTests
	{
		[Fact]
		public void BrakujacyKomunikatPodajeXPath()
		{
			Assert.Equal("Brak wpisu w pliku języka. XPath: /lang/project[@id='Lib.dll']/classes/namespace[@id='Lib']/class[@id='Komunikaty']/msg[@id='NieMaTakiegoKomunikatu']",
				Komunikaty.Lang.GetMsg("NieMaTakiegoKomunikatu"));
		}
	}

	public class ConvTests
	{
		[Fact]
		public void KonwersjeZwracajaWartosciDomyslneIRozpoznajaLiczbyJakoLogiczne()
		{
			Assert.Equal(7, Conv.ToInt32("abc", false, 7));
			Assert.Equal(int.MinValue, Conv.ToInt32(null));
			Assert.True(Conv.ToBoolean("1"));
			Assert.True(Conv.ToBoolean("True"));
			Assert.False(Conv.ToBoolean("0"));
			Assert.Equal("5", Conv.ToString(5.00m));
			Assert.Null(Conv.ToString(null));
		}

		[Fact]
		public void AlmostEqualPomijaBladZaokraglenia()
		{
			Assert.True(Conv.AlmostEqual(0.1 + 0.2, 0.3));
			Assert.False(Conv.AlmostEqual(0.3, 0.3001));
		}

		[Fact]
		public void DataZWierszaDanychNieZalezyOdKultury()
		{
			var kultura = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			try { Assert.Equal(new DateTime(2024, 3, 15), Conv.ToDateTime(new DateTime(2024, 3, 15))); }
			finally { Thread.CurrentThread.CurrentCulture = kultura; }
		}

		[Fact]
		public void FormatSuffixWybieraOdmianeLiczebnika()
		{
			Assert.Equal(new[] { "plik", "pliki", "plików", "plików", "pliki", "plików" },
				new[] { 1, 3, 12, 5, 22, 0 }.Select(n => Conv.FormatSuffix("plik", "pliki", "plików", n)));
		}

		[Fact]
		public void ZakodowaneHasloWracaPoOdkodowaniu()
		{
			Assert.NotEqual("tajne haslo", Conv.ZakodujHaslo("tajne haslo"));
			Assert.Equal("tajne haslo", Conv.OdkodujHaslo(Conv.ZakodujHaslo("tajne haslo")));
		}
	}
}
