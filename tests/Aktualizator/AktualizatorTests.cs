using System;
using System.Reflection;
using Xunit;

namespace Tests.Aktualizator
{
	public class OdpowiedziSerwisuTests
	{
		static object Nowy(string klasa, string xml) => Activator.CreateInstance(typeof(global::Aktualizator.Aktualizator).GetNestedType(klasa, BindingFlags.NonPublic), xml);
		static string Pole(object o, string nazwa) => Convert.ToString(o.GetType().GetProperty(nazwa).GetValue(o));

		[Fact]
		public void AplikacjaCzytaRekordSerwisu()
		{
			var a = Nowy("Aplikacja", "<aplikacja><id>1</id><nazwa>Ixdavel Business Intelligence</nazwa><kod>Ixdavel</kod><wersja>3.1</wersja></aplikacja>");
			Assert.Equal("1|Ixdavel Business Intelligence|Ixdavel|3.1", string.Join("|", Pole(a, "Id"), Pole(a, "Nazwa"), Pole(a, "Kod"), Pole(a, "Wersja")));
		}

		[Fact]
		public void OdpowiedzOKPodajeRozmiarPlikow()
		{
			var r = Nowy("Response", "<response><responseType>OK</responseType><comment>20480</comment></response>");
			Assert.Equal("OK|20480", Pole(r, "ResponseType") + "|" + Pole(r, "Comment"));
		}

		[Fact]
		public void NieczytelnaOdpowiedzJestBledemZTekstemOdpowiedzi()
		{
			var r = Nowy("Response", "<files>");
			Assert.Equal("Blad", Pole(r, "ResponseType"));
			Assert.Equal(global::Aktualizator.MenadzerJezykow.Instance.GetMsg(typeof(global::Aktualizator.Aktualizator).GetNestedType("Response", BindingFlags.NonPublic), global::Aktualizator.MenadzerJezykow.Typ.Class, "nie_udalo_sie_sparsowanie_odpowiedzi") + "<files>", Pole(r, "Comment"));
		}
	}
}
